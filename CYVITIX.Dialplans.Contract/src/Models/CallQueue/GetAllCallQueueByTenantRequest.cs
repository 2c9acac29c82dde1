/*
 * Asks for every call queue under one tenant; TenantCode may be left null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallQueue
{
    [DataContract]
    public class GetAllCallQueueByTenantRequest
    {
        [DataMember(Order = 1)]
        public string? TenantCode { get; set; }
    }
}
