/*
 * Describes a new route destination. RouteType, Name and TenantCode start empty and Timezone
 * starts as UTC, while the links to a queue, a voicemail config and a parent destination stay null
 * unless set.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.RouteDstination
{
    [DataContract]
    public class RouteDestinationRequest
    {
        [DataMember(Order = 1)]
        public string RouteType { get; set; } = string.Empty;

        [DataMember(Order = 2)]
        public string Name { get; set; } = string.Empty;

        [DataMember(Order = 3)]
        public string Timezone { get; set; } = "UTC";

        [DataMember(Order = 4)]
        public string? CallQueueId { get; set; }

        [DataMember(Order = 5)]
        public string? VoicemailConfigId { get; set; }

        [DataMember(Order = 6)]
        public string? RouteCode { get; set; }

        /// <summary>
        /// A parent Id lets destinations nest under one another, as RouteDestinationResponse shows
        /// with its parent and children.
        /// </summary>
        [DataMember(Order = 7)]
        public string? ParentRouteDestinationId { get; set; }

        [DataMember(Order = 8)]
        public string TenantCode { get; set; } = string.Empty;
    }
}
