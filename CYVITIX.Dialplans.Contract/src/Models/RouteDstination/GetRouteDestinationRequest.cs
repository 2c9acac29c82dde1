/*
 * Looks up one route destination by Id within a tenant; both fields start as empty strings.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.RouteDstination
{
    [DataContract]
    public class GetRouteDestinationRequest
    {
        [DataMember(Order = 1)]
        public string Id { get; set; } = string.Empty;

        [DataMember(Order = 2)]
        public string TenantCode { get; set; } = string.Empty;
    }
}
