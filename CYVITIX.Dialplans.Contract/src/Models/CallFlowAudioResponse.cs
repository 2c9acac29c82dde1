/*
 * Response message for one call-flow audio entry: its tenant, audio type, priority and optional
 * text-to-speech text or audio file URL. DataMember orders fix each field's position in
 * data-contract serialization, and the inherited error is carried there but left out of JSON.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Dialplans.Contract.Models;

[DataContract]
public class CallFlowAudioResponse : GrpcResponse
{
    /// <summary>
    /// Overridden so the inherited error can take order 1 while JsonIgnore keeps it out of JSON.
    /// </summary>
    [JsonIgnore][DataMember(Order = 1)] public override GrpcError? Error { get; set; }
    [DataMember(Order = 2)] public string Id { get; set; } = string.Empty;
    [DataMember(Order = 3)] public string TenantCode { get; set; } = string.Empty;
    [DataMember(Order = 4)] public string AudioType { get; set; } = string.Empty;
    [DataMember(Order = 5)] public int PriorityOrder { get; set; }
    [DataMember(Order = 6)] public string? TextToSpeech { get; set; }
    [DataMember(Order = 7)] public string? AudioFileUrl { get; set; }
    [DataMember(Order = 8)] public DateTime? CreatedDate { get; set; }
    /// <summary>
    /// Not nullable, so it reads DateTime.MinValue when never set, unlike CreatedDate, which stays
    /// null.
    /// </summary>
    [DataMember(Order = 9)] public DateTime UpdatedAt { get; set; }
}
