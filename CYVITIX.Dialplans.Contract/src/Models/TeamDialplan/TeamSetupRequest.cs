/*
 * Defines the payloads for setting up a team dialplan in one call. The request bundles an optional
 * route destination, routing and overflow rules, a call queue, voicemail, schedule profile and
 * call flow audio entries, and the response counts what was created of each kind. Nearly every
 * input field is nullable, so a caller sends only the parts it needs. The only non-nullable
 * strings in the input classes are the TenantCode of OverflowRuleData and RoutingRuleData, which
 * default to empty. Entries refer to one another through string ids such as
 * SourceRouteDestinationId, CallQueueId and VoicemailConfigId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Dialplans.Contract.Models.ScheduleProfile;
using CYVITIX.Dialplans.Contract.Models.Voicemail;

namespace CYVITIX.Dialplans.Contract.Models.TeamDialplan;

/// <summary>
///     Data transfer object for call flow audio creation/update
/// </summary>
[DataContract]
public class CallFlowAudioData
{
    /// <summary>
    /// Nullable, so the same type can describe an entry with or without an existing id.
    /// </summary>
    [DataMember(Order = 1)]
    public string? Id { get; set; }

    [DataMember(Order = 2)]
    public string? Name { get; set; }

    [DataMember(Order = 3)]
    public string? AudioText { get; set; }

    [DataMember(Order = 4)]
    public string? AudioPath { get; set; }

    [DataMember(Order = 5)]
    public string? TenantCode { get; set; }

    [DataMember(Order = 6)]
    public string? AudioType { get; set; }

    /// <summary>
    /// Null when not given; no range is checked here.
    /// </summary>
    [DataMember(Order = 7)]
    public int? PriorityOrder { get; set; }
}

/// <summary>
///     Data transfer object for call queue creation/update
/// </summary>
[DataContract]
public class CallQueueData
{
    [DataMember(Order = 1)]
    public string? Id { get; set; }

    [DataMember(Order = 2)]
    public string? Name { get; set; }

    [DataMember(Order = 3)]
    public string? RingStrategy { get; set; }

    /// <summary>
    /// No range is checked here, so zero or negative values pass through as sent.
    /// </summary>
    [DataMember(Order = 4)]
    public int? MaxWaitTimeSeconds { get; set; }

    [DataMember(Order = 5)]
    public int? MaxQueueSize { get; set; }

    [DataMember(Order = 6)]
    public string? MusicOnHoldClass { get; set; }

    [DataMember(Order = 7)]
    public string? EntryAnnouncementAudioPath { get; set; }

    /// <summary>
    /// The periodic announcement can be given as text or as a file path; both are optional, and
    /// this type does not choose between them.
    /// </summary>
    [DataMember(Order = 8)]
    public string? PeriodicCallerAnnouncementText { get; set; }

    /// <summary>
    /// Nullable and unchecked, like the other timing fields in this class.
    /// </summary>
    [DataMember(Order = 9)]
    public int? PeriodicCallerAnnouncementFrequencySeconds { get; set; }

    [DataMember(Order = 10)]
    public string? PeriodicCallerAnnouncementFilePath { get; set; }

    [DataMember(Order = 11)]
    public string? ConnectingCallerAnnouncementText { get; set; }

    /// <summary>
    /// As with the periodic announcement, text and file path are separate optional fields.
    /// </summary>
    [DataMember(Order = 12)]
    public string? ConnectingCallerAnnouncementFilePath { get; set; }

    [DataMember(Order = 13)]
    public string? TenantCode { get; set; }
}

/// <summary>
///     Data transfer object for overflow rule creation/update
/// </summary>
[DataContract]
public class OverflowRuleData
{
    [DataMember(Order = 1)]
    public string? Id { get; set; }

    /// <summary>
    /// Refers to a route destination by its string id.
    /// </summary>
    [DataMember(Order = 2)]
    public string? SourceRouteDestinationId { get; set; }

    /// <summary>
    /// A free-form string; the contract does not restrict which events may be named.
    /// </summary>
    [DataMember(Order = 3)]
    public string? TriggerEvent { get; set; }

    [DataMember(Order = 4)]
    public int? PriorityOrder { get; set; }

    [DataMember(Order = 5)]
    public string? ActionApp { get; set; }

    [DataMember(Order = 6)]
    public string? ActionAppData { get; set; }

    /// <summary>
    /// Defaults to empty instead of null, unlike the other strings in this class.
    /// </summary>
    [DataMember(Order = 7)]
    public string TenantCode { get; set; } = string.Empty;
}

/// <summary>
///     Data transfer object for route destination creation/update
/// </summary>
[DataContract]
public class RouteDestinationData
{
    [DataMember(Order = 1)]
    public string? Id { get; set; }

    [DataMember(Order = 2)]
    public string? RouteType { get; set; }

    [DataMember(Order = 3)]
    public string? Name { get; set; }

    [DataMember(Order = 4)]
    public string? Timezone { get; set; }

    /// <summary>
    /// Links the destination to a call queue by id rather than embedding the queue.
    /// </summary>
    [DataMember(Order = 5)]
    public string? CallQueueId { get; set; }

    /// <summary>
    /// Links the destination to a voicemail configuration by id.
    /// </summary>
    [DataMember(Order = 6)]
    public string? VoicemailConfigId { get; set; }

    [DataMember(Order = 7)]
    public string? RouteCode { get; set; }

    /// <summary>
    /// Points at another route destination by id, which lets destinations nest.
    /// </summary>
    [DataMember(Order = 8)]
    public string? ParentRouteDestinationId { get; set; }

    [DataMember(Order = 9)]
    public string? TenantCode { get; set; }
}

/// <summary>
///     Data transfer object for routing rule creation/update
/// </summary>
[DataContract]
public class RoutingRuleData
{
    [DataMember(Order = 1)]
    public string? Id { get; set; }

    [DataMember(Order = 2)]
    public string? RouteDestinationId { get; set; }

    [DataMember(Order = 3)]
    public int? PriorityOrder { get; set; }

    [DataMember(Order = 4)]
    public string? Description { get; set; }

    [DataMember(Order = 5)]
    public string? ActionApp { get; set; }

    [DataMember(Order = 6)]
    public string? ActionAppData { get; set; }

    /// <summary>
    /// The success event is member 7 and the failure event member 8 here, while RoutingRuleResponse
    /// numbers them the other way round.
    /// </summary>
    [DataMember(Order = 7)]
    public string? OnActionSuccessTriggerEvent { get; set; }

    [DataMember(Order = 8)]
    public string? OnActionFailureTriggerEvent { get; set; }

    /// <summary>
    /// Nullable here, so null means the flag was not sent; RoutingRuleResponse instead defaults
    /// IsEnabled to true.
    /// </summary>
    [DataMember(Order = 9)]
    public bool? IsEnabled { get; set; }

    /// <summary>
    /// Defaults to empty instead of null, like OverflowRuleData.TenantCode.
    /// </summary>
    [DataMember(Order = 10)]
    public string TenantCode { get; set; } = string.Empty;
}

/// <summary>
///     Team setup request that combines all team dialplan entities into a single request
/// </summary>
[DataContract]
public class TeamSetupRequest
{
    [DataMember(Order = 1)]
    public RouteDestinationData? RouteDestination { get; set; }

    /// <summary>
    /// Null when the caller sends no routing rules; the contract does not require any.
    /// </summary>
    [DataMember(Order = 2)]
    public List<RoutingRuleData>? RoutingRules { get; set; }

    [DataMember(Order = 3)]
    public List<OverflowRuleData>? OverflowRules { get; set; }

    /// <summary>
    /// A single queue per request, unlike the rule and audio entries, which are lists.
    /// </summary>
    [DataMember(Order = 4)]
    public CallQueueData? CallQueue { get; set; }

    /// <summary>
    /// Uses VoicemailData, which has no Id member, unlike the other entry types here.
    /// </summary>
    [DataMember(Order = 5)]
    public VoicemailData? Voicemail { get; set; }

    [DataMember(Order = 6)]
    public ScheduleProfileData? ScheduleProfile { get; set; }

    /// <summary>
    /// Null when no audio entries are sent.
    /// </summary>
    [DataMember(Order = 7)]
    public List<CallFlowAudioData>? CallFlowAudios { get; set; }
}

/// <summary>
///     Response for combined team setup operation
/// </summary>
[DataContract]
public class TeamSetupResponse
{
    /// <summary>
    /// Per-kind counters; each starts at zero on a new response.
    /// </summary>
    [DataMember(Order = 1)]
    public int RouteDestinationsCreated { get; set; }

    [DataMember(Order = 2)]
    public int RoutingRulesCreated { get; set; }

    [DataMember(Order = 3)]
    public int OverflowRulesCreated { get; set; }

    [DataMember(Order = 4)]
    public int CallQueuesCreated { get; set; }

    [DataMember(Order = 5)]
    public int VoicemailsCreated { get; set; }

    [DataMember(Order = 6)]
    public int ScheduleProfilesCreated { get; set; }

    [DataMember(Order = 7)]
    public int CallFlowAudiosCreated { get; set; }

    /// <summary>
    /// Starts as an empty list, so a freshly built response never holds null here.
    /// </summary>
    [DataMember(Order = 8)]
    public List<string> CreatedIds { get; set; } = [];

    /// <summary>
    /// Starts empty, like CreatedIds.
    /// </summary>
    [DataMember(Order = 9)]
    public List<string> Errors { get; set; } = [];

    /// <summary>
    /// Set by whoever fills the response; nothing here derives it from Errors or the counters.
    /// </summary>
    [DataMember(Order = 10)]
    public bool IsPartialSuccess { get; set; }
}
