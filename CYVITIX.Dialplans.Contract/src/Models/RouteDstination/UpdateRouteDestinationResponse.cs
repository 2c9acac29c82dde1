/*
 * Wraps the updated destination in a RouteDestinationResponse that exists from construction.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.RouteDstination
{
    [DataContract]
    public class UpdateRouteDestinationResponse
    {
        [DataMember(Order = 1)]
        public RouteDestinationResponse RouteDestination { get; set; } = new RouteDestinationResponse();
    }
}
