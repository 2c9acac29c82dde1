/*
 * Wraps one RouteDestinationResponse, constructed up front so the property reads non-null until it
 * is replaced.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.RouteDstination
{
    [DataContract]
    public class GetRouteDestinationResponse
    {
        [DataMember(Order = 1)]
        public RouteDestinationResponse RouteDestination { get; set; } = new RouteDestinationResponse();
    }
}
