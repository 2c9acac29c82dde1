/*
 * Bundles every part of one DDI setup into a single request: the destination, its routing and
 * overflow rule lists, user dial and voicemail settings, an inline schedule profile and the call
 * flow audio entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using CYVITIX.Dialplans.Contract.Models.CallFlowAudio;
using CYVITIX.Dialplans.Contract.Models.ScheduleProfile;
using CYVITIX.Dialplans.Contract.Models.TeamDialplan;
using CallFlowAudioData = CYVITIX.Dialplans.Contract.Models.CallFlowAudio.CallFlowAudioData;
using ScheduleProfileData = CYVITIX.Dialplans.Contract.Models.ScheduleProfile.ScheduleProfileData;

namespace CYVITIX.Dialplans.Contract.Models.DDIDialplan
{
    /// <summary>
    /// Request for DDI Setup orchestration that creates the complete dialplan hierarchy:
    /// Route Destination → Schedule Profile → Routing Rules → (User Dial Data) → Overflow Rules
    /// </summary>
    [DataContract]
    public class DDISetupRequest
    {
        [DataMember(Order = 1)]
        public RouteDestinationData RouteDestination { get; set; }

        /// <summary>
        /// None of the lists has an initializer, so each is null after construction unless the
        /// sender fills it.
        /// </summary>
        [DataMember(Order = 2)]
        public List<RoutingRuleData> RoutingRules { get; set; }

        [DataMember(Order = 3)]
        public List<OverflowRuleData> OverflowRules { get; set; }

        [DataMember(Order = 4)]
        public UserDialData UserDialData { get; set; }

        [DataMember(Order = 5)]
        public VoicemailData Voicemail { get; set; }

        [DataMember(Order = 6)]
        public ScheduleProfileData ScheduleProfile { get; set; }

        [DataMember(Order = 7)]
        public List<CallFlowAudioData> CallFlowAudios { get; set; }
    }
}
