/*
 * Returns one route destination with its own fields and, optionally, the records it links to: a
 * call queue, a voicemail config, its parent and children, and its routing rules.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using CYVITIX.Dialplans.Contract.Models.ScheduleProfile;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Dialplans.Contract.Models.RouteDstination
{
    [DataContract]
    public class RouteDestinationResponse : GrpcResponse
    {
        /// <summary>
        /// JsonIgnore removes Error from System.Text.Json output only; the DataContract member at
        /// Order 1 stays.
        /// </summary>
        [DataMember(Order = 1)]
        [JsonIgnore]
        public override GrpcError Error { get; set; }

        [DataMember(Order = 2)]
        public string Id { get; set; } = string.Empty;

        [DataMember(Order = 3)]
        public string TenantCode { get; set; } = string.Empty;

        [DataMember(Order = 4)]
        public string RouteType { get; set; } = string.Empty;

        [DataMember(Order = 5)]
        public string Name { get; set; } = string.Empty;

        [DataMember(Order = 6)]
        public string Timezone { get; set; } = "UTC";

        [DataMember(Order = 7)]
        public string? CallQueueId { get; set; }

        [DataMember(Order = 8)]
        public string? VoicemailConfigId { get; set; }

        [DataMember(Order = 9)]
        public string? RouteCode { get; set; }

        [DataMember(Order = 10)]
        public string? ParentRouteDestinationId { get; set; }

        [DataMember(Order = 11)]
        public DateTime? CreatedDate { get; set; }

        /// <summary>
        /// Written with the CallQueue namespace prefix because this file has no using for that
        /// namespace.
        /// </summary>
        [DataMember(Order = 12)]
        public CallQueue.CallQueueResponse? CallQueue { get; set; }

        [DataMember(Order = 13)]
        public VoicemailConfigResponse? VoicemailConfig { get; set; }

        /// <summary>
        /// The type refers to itself here and in ChildrenRouteDestinations, so a tree serializes
        /// inline to whatever depth the sender fills in.
        /// </summary>
        [DataMember(Order = 14)]
        public RouteDestinationResponse? ParentRouteDestination { get; set; }

        [DataMember(Order = 15)]
        public List<RouteDestinationResponse> ChildrenRouteDestinations { get; set; } = new List<RouteDestinationResponse>();

        /// <summary>
        /// Order jumps from 15 to 17 at this member; changing the number changes the contract.
        /// </summary>
        [DataMember(Order = 17)]
        public List<RoutingRuleResponse> RoutingRules { get; set; } = new List<RoutingRuleResponse>();
    }
}
