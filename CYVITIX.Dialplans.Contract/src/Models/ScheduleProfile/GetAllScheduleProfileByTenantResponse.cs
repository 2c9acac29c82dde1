/*
 * Returns a tenant's schedule profiles in a list that starts empty, along with a count held
 * separately.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using CYVITIX.Service.Base.Models;

namespace CYVITIX.Dialplans.Contract.Models.ScheduleProfile
{
    [DataContract]
    public class GetAllScheduleProfileByTenantResponse
    {
        /// <summary>
        /// This is a plain property rather than an override, and JsonIgnore drops it from JSON
        /// only.
        /// </summary>
        [DataMember(Order = 1)]
        [JsonIgnore]
        public GrpcError Error { get; set; }

        [DataMember(Order = 2)]
        public List<ScheduleProfileResponse> ScheduleProfiles { get; set; } = new List<ScheduleProfileResponse>();

        [DataMember(Order = 3)]
        public int TotalCount { get; set; }
    }
}
