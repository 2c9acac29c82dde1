/*
 * Asks for every schedule profile under one tenant; TenantCode may be left null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.ScheduleProfile
{
    [DataContract]
    public class GetAllScheduleProfileByTenantRequest
    {
        [DataMember(Order = 1)]
        public string? TenantCode { get; set; }
    }
}
