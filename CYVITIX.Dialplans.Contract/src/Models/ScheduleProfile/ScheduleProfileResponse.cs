/*
 * Returns a stored schedule profile using the same business-hours and holiday types as
 * ScheduleProfileData, plus Id and CreatedDate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Dialplans.Contract.Models.ScheduleProfile
{
    [DataContract]
    public class ScheduleProfileResponse : GrpcResponse
    {
        /// <summary>
        /// JsonIgnore keeps Error out of System.Text.Json output, while the DataContract member
        /// stays.
        /// </summary>
        [DataMember(Order = 1)]
        [JsonIgnore]
        public override GrpcError Error { get; set; }

        [DataMember(Order = 2)]
        public string Id { get; set; } = string.Empty;

        [DataMember(Order = 3)]
        public string TenantCode { get; set; } = string.Empty;

        [DataMember(Order = 4)]
        public string Name { get; set; }

        [DataMember(Order = 5)]
        public string Timezone { get; set; }

        /// <summary>
        /// The lists have no initializer and stay null unless the profile's entries are filled in.
        /// </summary>
        [DataMember(Order = 6)]
        public List<BusinessHoursData> BusinessHours { get; set; }

        [DataMember(Order = 7)]
        public List<HolidayData> Holidays { get; set; }

        [DataMember(Order = 8)]
        public DateTime? CreatedDate { get; set; }
    }
}
