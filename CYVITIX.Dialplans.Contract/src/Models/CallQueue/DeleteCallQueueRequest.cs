/*
 * Names the call queue to delete by Id; TenantCode is optional and stays null unless the sender
 * sets it.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallQueue
{
    [DataContract]
    public class DeleteCallQueueRequest
    {
        [DataMember(Order = 1)]
        public string Id { get; set; } = string.Empty;

        [DataMember(Order = 2)]
        public string? TenantCode { get; set; }
    }
}
