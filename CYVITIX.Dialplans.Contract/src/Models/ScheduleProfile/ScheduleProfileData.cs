/*
 * Defines a schedule profile as a name and timezone plus lists of business-hours entries and
 * holiday entries. ScheduleProfileResponse and UpdateScheduleProfileRequest reuse the same two
 * entry types.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.ScheduleProfile
{
    /// <summary>
    /// Schedule profile data for inline creation (used in DDI Setup).
    /// </summary>
    [DataContract]
    public class ScheduleProfileData
    {
        /// <summary>
        /// Id is optional here, unlike the empty-string Id of the get and update requests.
        /// </summary>
        [DataMember(Order = 1)]
        public string? Id { get; set; }

        [DataMember(Order = 2)]
        public string Name { get; set; }

        [DataMember(Order = 3)]
        public string Timezone { get; set; }

        /// <summary>
        /// Neither list has an initializer, so both are null after construction unless filled.
        /// </summary>
        [DataMember(Order = 4)]
        public List<BusinessHoursData> BusinessHours { get; set; }

        [DataMember(Order = 5)]
        public List<HolidayData> Holidays { get; set; }

        [DataMember(Order = 6)]
        public string TenantCode { get; set; } = string.Empty;
    }

    /// <summary>
    /// Business hours data for schedule profile.
    /// </summary>
    [DataContract]
    public class BusinessHoursData
    {
        /// <summary>
        /// Times are plain strings, so this type does not check their format.
        /// </summary>
        [DataMember(Order = 1)]
        public string StartTime { get; set; }

        [DataMember(Order = 2)]
        public string EndTime { get; set; }

        /// <summary>
        /// Enabled is nullable, so an entry can leave it unset rather than forcing true or false.
        /// </summary>
        [DataMember(Order = 3)]
        public bool? Enabled { get; set; }

        /// <summary>
        /// Both day fields are nullable ints, with no range enforced by this type.
        /// </summary>
        [DataMember(Order = 4)]
        public int? DayOfWeekStart { get; set; }

        [DataMember(Order = 5)]
        public int? DayOfWeekEnd { get; set; }
    }

    /// <summary>
    /// Holiday data for schedule profile.
    /// </summary>
    [DataContract]
    public class HolidayData
    {
        /// <summary>
        /// Dates and times are separate strings, with no format enforced by this type.
        /// </summary>
        [DataMember(Order = 1)]
        public string DateStart { get; set; }

        [DataMember(Order = 2)]
        public string DateEnd { get; set; }

        [DataMember(Order = 3)]
        public string TimeStart { get; set; }

        [DataMember(Order = 4)]
        public string TimeEnd { get; set; }

        [DataMember(Order = 5)]
        public string HolidayName { get; set; }

        [DataMember(Order = 6)]
        public bool? IsActive { get; set; }
    }
}
