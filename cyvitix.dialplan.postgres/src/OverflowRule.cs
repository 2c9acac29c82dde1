namespace CYVITIX.DialplanPostgres;

using CYVITIX.DialplanPostgres.BaseEntities;
using CYVITIX.DialplanPostgres.Enums;

/// <summary>
/// Table to hold contextual rules like on_fail, on_success etc. Supports chain of such rules.
/// </summary>
public class OverflowRule : Entity
{
    // The actual destination route (entrypoint)
    public string SourceRouteDestinationId { get; set; }
    /// <summary>
    /// Required relation; deleting the source route destination deletes its overflow rules through
    /// the cascade configured in OverflowRuleConfig.
    /// </summary>
    public virtual RouteDestination SourceRouteDestination { get; set; }

    /// <summary>
    /// E.g. Queue#4000, Timeout, Not Available
    /// </summary>
    public RoutingTriggerEvent TriggerEvent { get; set; }

    /// <summary>
    /// E.g Transfer, Voicemail or Announcement
    /// </summary>
    public RoutingActionType ActionApp { get; set; }

    /// <summary>
    /// Action application data e.g. For voicemail, the voicemail box to use.
    /// </summary>
    public string ActionAppData { get; set; }

    /// <summary>
    /// Ordering of the rule among rules for the same trigger event.
    /// </summary>
    public int PriorityOrder { get; set; } = 10;
}
