/*
 * Names the route destination to delete by Id and tenant; neither field has a default, so both
 * start null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.RouteDstination
{
    [DataContract]
    public class DeleteRouteDestinationRequest
    {
        [DataMember(Order = 1)]
        public string Id { get; set; }

        [DataMember(Order = 2)]
        public string TenantCode { get; set; }
    }
}
