namespace CYVITIX.DialplanPostgres;

using System.Collections.Generic;
using CYVITIX.DialplanPostgres.BaseEntities;

/// <summary>
/// Time based routing rule
/// </summary>
public class RouteDestination : Entity
{
    /// <summary>
    /// RouteType decides which of CallQueueId or VoicemailConfigId is expected to be filled; both
    /// navigations are nullable.
    /// </summary>
    public string RouteType { get; set; }
    public string Name { get; set; }
    public string Timezone { get; set; } = "UTC";

    /// <summary>
    /// If the <see cref="RouteType"/> needs a call queue
    /// </summary>
    public string CallQueueId { get; set; }
    public virtual CallQueue? CallQueue { get; set; }

    /// <summary>
    /// If the <see cref="RouteType"/> needs a voicemail
    /// </summary>
    public string VoicemailConfigId { get; set; }
    public virtual Voicemail? VoicemailConfig { get; set; }

    /// <summary>
    /// This code can be defined as dialplan DID code. For example dialing 2000 can be routed to a hunt group,
    /// lets say a sales route. 
    /// </summary>
    public string RouteCode { get; set; }

    /// <summary>
    /// This can be handy. For example, a route destination might have parent as a schedule profile, e.g open or closed mode etc.
    /// </summary>
    public string? ParentRouteDestinationId { get; set; }
    /// <summary>
    /// Parent and children form a self-referencing tree, so a destination can hang under a
    /// schedule-driven parent such as an open or closed branch.
    /// </summary>
    public virtual RouteDestination? ParentRouteDestination { get; set; }
    /// <summary>
    /// Both collections start empty rather than null, so callers can add to them without a null
    /// check.
    /// </summary>
    public virtual ICollection<RouteDestination> ChildrenRouteDestinations { get; set; } = new List<RouteDestination>();

    /// <summary>
    /// Actual routing rules
    /// </summary>
    public virtual ICollection<RoutingRule>? RoutingRules { get; set; } = new List<RoutingRule>();
}
