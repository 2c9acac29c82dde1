/*
 * Looks up one call queue by Id within a tenant; both fields start as empty strings rather than
 * null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallQueue
{
    [DataContract]
    public class GetCallQueueRequest
    {
        [DataMember(Order = 1)]
        public string Id { get; set; } = string.Empty;

        [DataMember(Order = 2)]
        public string TenantCode { get; set; } = string.Empty;
    }
}
