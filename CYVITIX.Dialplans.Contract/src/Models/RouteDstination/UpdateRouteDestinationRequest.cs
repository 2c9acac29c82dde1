/*
 * Carries changes to one route destination. Every field but Id is nullable, so a sender may omit
 * any of them; what an omitted field means is decided where the request is applied.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.RouteDstination
{
    /// <summary>
    /// Id names the destination to update; the controller sets it from its route.
    /// </summary>
    [DataContract]
    public class UpdateRouteDestinationRequest
    {
        [DataMember(Order = 1)]
        public string? Name { get; set; }

        [DataMember(Order = 2)]
        public string? Timezone { get; set; }

        [DataMember(Order = 3)]
        public string? CallQueueId { get; set; }

        [DataMember(Order = 4)]
        public string? VoicemailConfigId { get; set; }

        [DataMember(Order = 5)]
        public string? RouteCode { get; set; }

        [DataMember(Order = 6)]
        public string? ParentRouteDestinationId { get; set; }

        [DataMember(Order = 7)]
        public string? TenantCode { get; set; }

        /// <summary>
        /// Id sits last at Order 8 and has no default, so it is null until set.
        /// </summary>
        [DataMember(Order = 8)]
        public string Id { get; set; }
    }
}
