/*
 * Returns one routing rule, or an error, as a serializable message: identity and tenant, a
 * priority order, the action with optional app data, the events raised on failure or success,
 * whether the rule is enabled, and an optional creation date. The Order values fix the serialized
 * layout, so renumbering them changes the format other parties read.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Dialplans.Contract.Models;

[DataContract]
public class RoutingRuleResponse : GrpcResponse
{
    [DataMember(Order = 1)]
    [JsonIgnore]
    public override GrpcError Error { get; set; }

    [DataMember(Order = 2)]
    public string Id { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public int PriorityOrder { get; set; }

    [DataMember(Order = 5)]
    public string Action { get; set; } = string.Empty;

    [DataMember(Order = 6)]
    public string? ActionAppData { get; set; }

    /// <summary>
    /// Here the failure event is member 7 and the success event member 8, the reverse of
    /// RoutingRuleData.
    /// </summary>
    [DataMember(Order = 7)]
    public string OnActionFailureTriggerEvent { get; set; } = string.Empty;

    [DataMember(Order = 8)]
    public string OnActionSuccessTriggerEvent { get; set; } = string.Empty;

    /// <summary>
    /// Defaults to true, so a rule built without setting this flag is reported as enabled.
    /// </summary>
    [DataMember(Order = 9)]
    public bool IsEnabled { get; set; } = true;

    [DataMember(Order = 10)]
    public DateTime? CreatedDate { get; set; }
}
