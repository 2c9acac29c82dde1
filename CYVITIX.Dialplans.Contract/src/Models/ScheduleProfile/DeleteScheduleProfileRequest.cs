/*
 * Names the schedule profile to delete; Id starts empty and TenantCode may stay null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.ScheduleProfile
{
    [DataContract]
    public class DeleteScheduleProfileRequest
    {
        [DataMember(Order = 1)]
        public string Id { get; set; } = string.Empty;

        [DataMember(Order = 2)]
        public string? TenantCode { get; set; }
    }
}
