/*
 * Trigger events numbered implicitly from zero: CONTINUE is 0 and the default value,
 * QUEUE_NO_AGENTS_AVAILABLE is 11; inserting a member renumbers those after it.
 */
namespace CYVITIX.DialplanPostgres.Enums;

public enum RoutingTriggerEvent
{
    CONTINUE,
    NO_OP,
    NUMBER_BLOCKED,
    HOLIDAY_EVENT,
    AFTER_HOURS_EVENT,
    CALL_IS_DIVERTED,
    DDI_NO_ANSWER,
    DDI_BUSY,
    DDI_UNAVAILABLE,
    QUEUE_FULL,
    QUEUE_TIMEOUT,
    QUEUE_NO_AGENTS_AVAILABLE

}
