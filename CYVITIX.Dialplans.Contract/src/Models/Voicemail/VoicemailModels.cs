/*
 * Defines the voicemail request and response messages: input data without an id, a full response
 * record, and request/response pairs for get, list by tenant, update and delete. The get and
 * update responses wrap a VoicemailResponse that starts as a new empty instance. The list response
 * starts with an empty list and a zero count, so none of these holds null before it is filled.
 * Update requests carry every editable field as nullable, so each one can be left out.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Dialplans.Contract.Models.Voicemail;

/// <summary>
///     Data transfer object for voicemail creation/update (without Id)
/// </summary>
[DataContract]
public class VoicemailData
{
    [DataMember(Order = 1)]
    public string? Name { get; set; }

    [DataMember(Order = 2)]
    public string? GreetingAudioPath { get; set; }

    [DataMember(Order = 3)]
    public string? GreetingText { get; set; }

    [DataMember(Order = 4)]
    public string? StoragePath { get; set; }

    [DataMember(Order = 5)]
    public bool? RecordingEnabled { get; set; }

    [DataMember(Order = 6)]
    public bool? TranscriptionEnabled { get; set; }

    /// <summary>
    /// A single string; the contract defines no separator for several addresses.
    /// </summary>
    [DataMember(Order = 7)]
    public string? EmailNotificationAddresses { get; set; }

    [DataMember(Order = 8)]
    public string? EmailTemplateId { get; set; }

    [DataMember(Order = 9)]
    public string? MailboxExtension { get; set; }

    /// <summary>
    /// Carried as a string, so leading zeros in a PIN survive serialization.
    /// </summary>
    [DataMember(Order = 10)]
    public string? VoicemailPin { get; set; }

    /// <summary>
    /// Defaults to empty rather than null, unlike the other strings in this class.
    /// </summary>
    [DataMember(Order = 11)]
    public string TenantCode { get; set; } = string.Empty;
}

[DataContract]
public class VoicemailResponse : GrpcResponse
{
    /// <summary>
    /// Unlike the other response types in this document, this Error has no JsonIgnore, so it
    /// appears in System.Text.Json output.
    /// </summary>
    [DataMember(Order = 1)]
    public override GrpcError Error { get; set; }

    /// <summary>
    /// Id and TenantCode default to empty while the remaining strings default to null.
    /// </summary>
    [DataMember(Order = 2)]
    public string Id { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string? Name { get; set; }

    [DataMember(Order = 5)]
    public string? GreetingAudioPath { get; set; }

    [DataMember(Order = 6)]
    public string? GreetingText { get; set; }

    [DataMember(Order = 7)]
    public string? StoragePath { get; set; }

    [DataMember(Order = 8)]
    public bool? RecordingEnabled { get; set; }

    [DataMember(Order = 9)]
    public bool? TranscriptionEnabled { get; set; }

    [DataMember(Order = 10)]
    public string? EmailNotificationAddresses { get; set; }

    [DataMember(Order = 11)]
    public string? EmailTemplateId { get; set; }

    [DataMember(Order = 12)]
    public string? MailboxExtension { get; set; }

    [DataMember(Order = 13)]
    public string? VoicemailPin { get; set; }

    /// <summary>
    /// Nullable, so a record without a creation date serializes with no value instead of
    /// DateTime.MinValue.
    /// </summary>
    [DataMember(Order = 14)]
    public DateTime? CreatedDate { get; set; }
}

[DataContract]
public class GetVoicemailRequest
{
    /// <summary>
    /// Both Id and TenantCode are non-nullable here, defaulting to empty.
    /// </summary>
    [DataMember(Order = 1)]
    public string Id { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string TenantCode { get; set; } = string.Empty;
}

[DataContract]
public class GetVoicemailResponse
{
    /// <summary>
    /// Starts as a new VoicemailResponse, so Voicemail is non-null even before the service fills
    /// it.
    /// </summary>
    [DataMember(Order = 1)]
    public VoicemailResponse Voicemail { get; set; } = new();
}

[DataContract]
public class GetAllVoicemailByTenantRequest
{
    /// <summary>
    /// Nullable, unlike TenantCode in GetVoicemailRequest.
    /// </summary>
    [DataMember(Order = 1)]
    public string? TenantCode { get; set; }
}

[DataContract]
public class GetAllVoicemailByTenantResponse
{
    /// <summary>
    /// Nullable and ignored by System.Text.Json; it stays null unless the producer sets an error.
    /// </summary>
    [DataMember(Order = 1)]
    [JsonIgnore]
    public GrpcError? Error { get; set; }

    [DataMember(Order = 2)]
    public List<VoicemailResponse> Voicemails { get; set; } = [];

    /// <summary>
    /// Set independently of Voicemails, and nothing here keeps it equal to the list's length.
    /// </summary>
    [DataMember(Order = 3)]
    public int TotalCount { get; set; }
}

[DataContract]
public class UpdateVoicemailRequest
{
    /// <summary>
    /// The only non-nullable member of the request; every other field may be sent as null.
    /// </summary>
    [DataMember(Order = 1)]
    public string Id { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string? TenantCode { get; set; }

    [DataMember(Order = 3)]
    public string? Name { get; set; }

    [DataMember(Order = 4)]
    public string? GreetingAudioPath { get; set; }

    [DataMember(Order = 5)]
    public string? GreetingText { get; set; }

    [DataMember(Order = 6)]
    public string? StoragePath { get; set; }

    [DataMember(Order = 7)]
    public bool? RecordingEnabled { get; set; }

    [DataMember(Order = 8)]
    public bool? TranscriptionEnabled { get; set; }

    [DataMember(Order = 9)]
    public string? EmailNotificationAddresses { get; set; }

    [DataMember(Order = 10)]
    public string? EmailTemplateId { get; set; }

    [DataMember(Order = 11)]
    public string? MailboxExtension { get; set; }

    [DataMember(Order = 12)]
    public string? VoicemailPin { get; set; }
}

[DataContract]
public class UpdateVoicemailResponse
{
    /// <summary>
    /// Starts as a new VoicemailResponse, so it is non-null before being filled.
    /// </summary>
    [DataMember(Order = 1)]
    public VoicemailResponse Voicemail { get; set; } = new();
}

[DataContract]
public class DeleteVoicemailRequest
{
    [DataMember(Order = 1)]
    public string Id { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string? TenantCode { get; set; }
}

[DataContract]
public class DeleteVoicemailResponse
{
    /// <summary>
    /// Defaults to false, so a response built without setting it reports failure.
    /// </summary>
    [DataMember(Order = 1)]
    public bool Success { get; set; }

    /// <summary>
    /// Optional text that goes with the result.
    /// </summary>
    [DataMember(Order = 2)]
    public string? Message { get; set; }
}
