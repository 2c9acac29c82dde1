/*
 * Returns a tenant's route destinations. It derives from DialplanGenericListResponse over
 * RouteDestinationResponse and adds its own list and count.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using CYVITIX.Service.Base.Models;

namespace CYVITIX.Dialplans.Contract.Models.RouteDstination
{
    [DataContract]
    public class GetAllRouteDestinationByTenantResponse : DialplanGenericListResponse<RouteDestinationResponse>
    {
        /// <summary>
        /// Overrides the base Error; JsonIgnore drops it from System.Text.Json output only.
        /// </summary>
        [DataMember(Order = 1)]
        [JsonIgnore]
        public override GrpcError Error { get; set; }

        [DataMember(Order = 2)]
        public List<RouteDestinationResponse> RouteDestinations { get; set; } = new List<RouteDestinationResponse>();

        [DataMember(Order = 3)]
        public int TotalCount { get; set; }
    }
}
