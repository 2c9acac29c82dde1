/*
 * Stores tenant voicemail boxes over gRPC, with create, read one or all, partial update and soft
 * delete, each going through one repository. The tenant comes from ServiceResults.TenantCode,
 * which takes the request's code or else the call's tenant-code header. Requests are copied onto
 * the entity, where null members leave the stored or default value in place, and ToResponse maps
 * every stored member back out, the PIN included. Missing entities and failed saves come back as
 * 404 and 400 GrpcErrors inside the response rather than as exceptions.
 */
using CYVITIX.DialplanPostgres;
using CYVITIX.DialplanPostgres.Repositories;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.Voicemail;
using CYVITIX.Dialplans.Contract.Services;
using ProtoBuf.Grpc;
using Voicemail = CYVITIX.DialplanPostgres.Voicemail;

namespace CYVITIX.Dialplan.Services;

/// <summary>
/// Voicemail boxes: greeting, storage, notifications and PIN.
/// </summary>
public class VoicemailService(IEntityRepository<Voicemail> repository) : IVoicemailService
{
    /// <summary>
    /// Used in the 404 message and in the delete success message, for example "Voicemail '7'
    /// deleted".
    /// </summary>
    private const string EntityName = "Voicemail";

    /// <summary>
    /// Keeps every member given; recording and transcription keep the entity's defaults and the
    /// PIN the column's default when not given.
    /// </summary>
    public async Task<DialplanGenericResponse<VoicemailResponse>> CreateVoicemailAsync(VoicemailData request, CallContext context = default)
    {
        // The two flags are left out of the initializer and set below, once the new entity's own
        // values exist to fall back on.
        var voicemail = new Voicemail
        {
            Name = request.Name,
            GreetingAudioPath = request.GreetingAudioPath,
            GreetingText = request.GreetingText,
            StoragePath = request.StoragePath,
            EmailNotificationAddresses = request.EmailNotificationAddresses,
            EmailTemplateId = request.EmailTemplateId,
            MailboxExtension = request.MailboxExtension,
            VoicemailPin = request.VoicemailPin
        };
        // If RecordingEnabled is null, the value is read back from the fresh entity, so it keeps
        // whatever the entity starts with; true or false replaces it.
        voicemail.RecordingEnabled = request.RecordingEnabled ?? voicemail.RecordingEnabled;
        voicemail.TranscriptionEnabled = request.TranscriptionEnabled ?? voicemail.TranscriptionEnabled;

        // A null result from the store is answered as a 400 with a fixed message.
        var created = await repository.AddAsync(ServiceResults.TenantCode(request.TenantCode, context), voicemail, context.CancellationToken).ConfigureAwait(false);

        return created is null ? ServiceResults.BadRequest<VoicemailResponse>("The voicemail could not be saved") : new(ToResponse(created));
    }

    public async Task<DialplanGenericResponse<GetVoicemailResponse>> GetVoicemailByIdAsync(GetVoicemailRequest request, CallContext context = default)
    {
        var voicemail = await repository.GetAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken).ConfigureAwait(false);

        // A missing box gives a 404 reading "Voicemail '<id>' not found".
        return voicemail is null ? ServiceResults.NotFound<GetVoicemailResponse>(EntityName, request.Id) : new(new GetVoicemailResponse { Voicemail = ToResponse(voicemail) });
    }

    public async Task<DialplanGenericResponse<GetAllVoicemailByTenantResponse>> GetAllVoicemailsByTenantAsync(GetAllVoicemailByTenantRequest request, CallContext context = default)
    {
        var voicemails = await repository.GetAllForTenantCodeAsync(ServiceResults.TenantCode(request.TenantCode, context), context.CancellationToken).ConfigureAwait(false);

        // TotalCount is the array length, and all of the tenant's boxes come back in one answer.
        return new(new GetAllVoicemailByTenantResponse { Voicemails = voicemails.Select(ToResponse).ToList(), TotalCount = voicemails.Length });
    }

    /// <summary>
    /// Changes only the members given.
    /// </summary>
    public async Task<DialplanGenericResponse<UpdateVoicemailResponse>> UpdateVoicemailAsync(UpdateVoicemailRequest request, CallContext context = default)
    {
        // Looked up in the resolved tenant; a null result is a 404 before any member is touched.
        var voicemail = await repository.GetAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken).ConfigureAwait(false);
        if (voicemail is null)
            return ServiceResults.NotFound<UpdateVoicemailResponse>(EntityName, request.Id);

        // Every member follows one rule: null keeps the stored value and anything else replaces
        // it. So an empty string does overwrite, and no member can be set to null here.
        voicemail.Name = request.Name ?? voicemail.Name;
        voicemail.GreetingAudioPath = request.GreetingAudioPath ?? voicemail.GreetingAudioPath;
        voicemail.GreetingText = request.GreetingText ?? voicemail.GreetingText;
        voicemail.StoragePath = request.StoragePath ?? voicemail.StoragePath;
        // For the flags, false is a value and replaces true; only null leaves them as stored.
        voicemail.RecordingEnabled = request.RecordingEnabled ?? voicemail.RecordingEnabled;
        voicemail.TranscriptionEnabled = request.TranscriptionEnabled ?? voicemail.TranscriptionEnabled;
        voicemail.EmailNotificationAddresses = request.EmailNotificationAddresses ?? voicemail.EmailNotificationAddresses;
        voicemail.EmailTemplateId = request.EmailTemplateId ?? voicemail.EmailTemplateId;
        voicemail.MailboxExtension = request.MailboxExtension ?? voicemail.MailboxExtension;
        voicemail.VoicemailPin = request.VoicemailPin ?? voicemail.VoicemailPin;

        // The entity carries its tenant, so none is passed; a null result is a 400.
        var updated = await repository.UpdateAsync(voicemail, context.CancellationToken).ConfigureAwait(false);

        return updated is null ? ServiceResults.BadRequest<UpdateVoicemailResponse>("The voicemail could not be saved") : new(new UpdateVoicemailResponse { Voicemail = ToResponse(updated) });
    }

    /// <summary>
    /// Soft delete.
    /// </summary>
    public async Task<DialplanGenericResponse<DeleteVoicemailResponse>> DeleteVoicemailAsync(DeleteVoicemailRequest request, CallContext context = default)
    {
        // A false result from the store becomes a 404.
        bool removed = await repository.RemoveAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken).ConfigureAwait(false);

        return removed ? new(new DeleteVoicemailResponse { Success = true, Message = $"{EntityName} '{request.Id}' deleted" }) : ServiceResults.NotFound<DeleteVoicemailResponse>(EntityName, request.Id);
    }

    /// <summary>
    /// Every stored member goes out, the PIN as stored among them. This is a fuller shape than the
    /// VoicemailConfigResponse that DialplanService builds.
    /// </summary>
    private static VoicemailResponse ToResponse(Voicemail voicemail) => new()
    {
        Id = voicemail.Id,
        TenantCode = voicemail.TenantCode,
        Name = voicemail.Name,
        GreetingAudioPath = voicemail.GreetingAudioPath,
        GreetingText = voicemail.GreetingText,
        StoragePath = voicemail.StoragePath,
        RecordingEnabled = voicemail.RecordingEnabled,
        TranscriptionEnabled = voicemail.TranscriptionEnabled,
        EmailNotificationAddresses = voicemail.EmailNotificationAddresses,
        EmailTemplateId = voicemail.EmailTemplateId,
        MailboxExtension = voicemail.MailboxExtension,
        VoicemailPin = voicemail.VoicemailPin,
        CreatedDate = voicemail.CreatedDate
    };
}
