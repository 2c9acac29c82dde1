/*
 * Entity row for one step in a RouteDestination's routing. It names an action and its data, an
 * order and an enabled flag, and optional trigger events to raise when the action succeeds or
 * fails.
 */
namespace CYVITIX.DialplanPostgres;

using CYVITIX.DialplanPostgres.BaseEntities;
using CYVITIX.DialplanPostgres.Enums;

/// <summary>
/// Routing rule
/// </summary>
public class RoutingRule : Entity
{
    public string RouteDestinationId { get; set; }
    public virtual RouteDestination RouteDestination { get; set; }
    public int PriorityOrder { get; set; }
    public bool IsEnabled { get; set; } = true;
    public string Description { get; set; }
    public RoutingActionType? ActionApp { get; set; }
    public string? ActionAppData { get; set; }
    public RoutingTriggerEvent? OnActionSuccessTriggerEvent { get; set; }
    public RoutingTriggerEvent? OnActionFailureTriggerEvent { get; set; }
}
