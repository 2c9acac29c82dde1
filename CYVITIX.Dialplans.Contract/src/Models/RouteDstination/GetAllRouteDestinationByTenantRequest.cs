/*
 * Asks for all route destinations of one tenant; TenantCode has no default and starts null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.RouteDstination
{
    [DataContract]
    public class GetAllRouteDestinationByTenantRequest
    {
        [DataMember(Order = 1)]
        public string TenantCode { get; set; }
    }
}
