/*
 * Response message describing a call queue: its tenant, name, description, size and wait limits.
 * The error is kept out of JSON, and the fields follow it in fixed data-contract order.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Dialplans.Contract.Models;

[DataContract]
public class CallQueueResponse : GrpcResponse
{
    /// <summary>
    /// JsonIgnore drops the error from JSON but keeps it at order 1 for data-contract
    /// serialization.
    /// </summary>
    [JsonIgnore][DataMember(Order = 1)] public override GrpcError? Error { get; set; }
    [DataMember(Order = 2)] public string Id { get; set; } = string.Empty;
    [DataMember(Order = 3)] public string TenantCode { get; set; } = string.Empty;
    [DataMember(Order = 4)] public string Name { get; set; } = string.Empty;
    [DataMember(Order = 5)] public string Description { get; set; } = string.Empty;
    /// <summary>
    /// Both limits are plain ints, so they read 0 when not supplied.
    /// </summary>
    [DataMember(Order = 6)] public int MaxQueueSize { get; set; }
    [DataMember(Order = 7)] public int MaxWaitTime { get; set; }
    [DataMember(Order = 8)] public DateTime? CreatedDate { get; set; }
}
