/*
 * Tenant filter for listing blocked numbers. The controller fills TenantCode from the query string
 * or from request data.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.BlockedNumber
{
    [DataContract]
    public class GetBlockedNumbersRequest
    {
        /// <summary>
        /// Tenant code
        /// </summary>
        [DataMember(Order = 1)]
        public string? TenantCode { get; set; }
    }
}
