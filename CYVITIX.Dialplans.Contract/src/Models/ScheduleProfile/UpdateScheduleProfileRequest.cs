/*
 * Carries changes for the schedule profile named by Id. Name, Timezone and TenantCode are
 * nullable, and the entry lists start null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.ScheduleProfile
{
    [DataContract]
    public class UpdateScheduleProfileRequest
    {
        [DataMember(Order = 1)]
        public string Id { get; set; } = string.Empty;

        [DataMember(Order = 2)]
        public string? TenantCode { get; set; }

        [DataMember(Order = 3)]
        public string? Name { get; set; }

        [DataMember(Order = 4)]
        public string? Timezone { get; set; }

        /// <summary>
        /// The lists use the same entry types as ScheduleProfileData.
        /// </summary>
        [DataMember(Order = 5)]
        public List<BusinessHoursData> BusinessHours { get; set; }

        [DataMember(Order = 6)]
        public List<HolidayData> Holidays { get; set; }
    }
}
