/*
 * Returns one voicemail configuration, or an error, as a serializable message: id, tenant, name,
 * description, greeting, limits on message length and count, and creation and update times. Error
 * is kept out of System.Text.Json output.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Dialplans.Contract.Models;

[DataContract]
public class VoicemailConfigResponse : GrpcResponse
{
    [DataMember(Order = 1)]
    [JsonIgnore]
    public override GrpcError Error { get; set; }

    [DataMember(Order = 2)]
    public string Id { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string Name { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public string Description { get; set; } = string.Empty;

    [DataMember(Order = 6)]
    public string GreetingMessage { get; set; } = string.Empty;

    /// <summary>
    /// Plain integers with no unit or range given by the contract; zero is also the value when
    /// unset.
    /// </summary>
    [DataMember(Order = 7)]
    public int MaxMessageLength { get; set; }

    /// <summary>
    /// Zero when unset, like MaxMessageLength.
    /// </summary>
    [DataMember(Order = 8)]
    public int MaxMessages { get; set; }

    [DataMember(Order = 9)]
    public DateTime? CreatedDate { get; set; }

    /// <summary>
    /// Non-nullable, so an unset value serializes as DateTime.MinValue, while CreatedDate can be
    /// null.
    /// </summary>
    [DataMember(Order = 10)]
    public DateTime UpdatedAt { get; set; }
}
