/*
 * Body of the remove-blocked-numbers POST, forwarded unchanged over gRPC. Its field orders match
 * the add request, so both requests share one wire shape.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.BlockedNumber
{
    [DataContract]
    public class RemoveBlockedNumbersRequest
    {
        /// <summary>
        /// Tenant code
        /// </summary>
        [DataMember(Order = 1)]
        public string TenantCode { get; set; } = string.Empty;

        /// <summary>
        /// Numbers list
        /// </summary>
        [DataMember(Order = 2)]
        public List<string> Numbers { get; set; } = [];
    }
}
