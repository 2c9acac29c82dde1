using CYVITIX.DialplanPostgres;
using CYVITIX.DialplanPostgres.Enums;
using CYVITIX.DialplanPostgres.Repositories;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.CallFlowAudio;
using CYVITIX.Dialplans.Contract.Services;
using ProtoBuf.Grpc;
using CallFlowAudioResponse = CYVITIX.Dialplans.Contract.Models.CallFlowAudio.CallFlowAudioResponse;

namespace CYVITIX.Dialplan.Services;

/// <summary>
/// Call-flow audio: uploaded audio files, kept under the audio folder that settings name
/// (AudioFolder), or text to speech.
/// </summary>
public class CallFlowAudioService(IEntityRepository<CallFlowAudio> repository, IConfiguration configuration) : ICallFlowAudioService
{
    private const string EntityName = "Call flow audio";

    /// <summary>
    /// AudioType must name a CallFlowAudioType; an uploaded file replaces the given AudioFilePath.
    /// </summary>
    public async Task<DialplanGenericResponse<CallFlowAudioResponse>> CreateCallFlowAudioAsync(CallFlowAudioData request, CallContext context = default)
    {
        string tenantCode = ServiceResults.TenantCode(request.TenantCode, context);
        // The type is checked before any file is written, so an unknown type leaves nothing on
        // disk.
        if (!ServiceResults.TryParseName(request.AudioType, out CallFlowAudioType audioType))
            return ServiceResults.BadRequest<CallFlowAudioResponse>($"Unknown audio type '{request.AudioType}'");

        var audio = new CallFlowAudio
        {
            Name = request.Name,
            AudioType = audioType,
            PriorityOrder = request.PriorityOrder,
            AudioFilePath = request.AudioFilePath,
            TextToSpeech = request.TextToSpeech,
            Description = request.Description
        };
        // A null or empty FileData keeps the AudioFilePath from the request. Any bytes replace it
        // with the path just written.
        if (request.FileData is { Length: > 0 })
            audio.AudioFilePath = await SaveFileAsync(tenantCode, request.FileName, request.FileData, context.CancellationToken).ConfigureAwait(false);

        var created = await repository.AddAsync(tenantCode, audio, context.CancellationToken).ConfigureAwait(false);

        return created is null ? ServiceResults.BadRequest<CallFlowAudioResponse>("The call flow audio could not be saved") : new(ToResponse(created));
    }

    public async Task<DialplanGenericResponse<GetCallFlowAudioResponse>> GetCallFlowAudioByIdAsync(GetCallFlowAudioRequest request, CallContext context = default)
    {
        var audio = await repository.GetAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken).ConfigureAwait(false);

        return audio is null ? ServiceResults.NotFound<GetCallFlowAudioResponse>(EntityName, request.Id) : new(new GetCallFlowAudioResponse { CallFlowAudio = ToResponse(audio) });
    }

    /// <summary>
    /// The tenant's audios, only those of AudioType when one is given.
    /// </summary>
    public async Task<DialplanGenericResponse<GetAllCallFlowAudioResponse>> GetAllCallFlowAudiosAsync(GetAllCallFlowAudioRequest request, CallContext context = default)
    {
        string tenantCode = ServiceResults.TenantCode(request.TenantCode, context);
        CallFlowAudio[] audios;
        // Only a null or empty AudioType lists everything. Any other value must parse, so a
        // mistyped type is a bad request, not an empty list.
        if (string.IsNullOrEmpty(request.AudioType))
        {
            audios = await repository.GetAllForTenantCodeAsync(tenantCode, context.CancellationToken).ConfigureAwait(false);
        }
        else if (ServiceResults.TryParseName(request.AudioType, out CallFlowAudioType audioType))
        {
            audios = await repository.GetAsync(tenantCode, audio => audio.AudioType == audioType, context.CancellationToken).ConfigureAwait(false);
        }
        else
        {
            return ServiceResults.BadRequest<GetAllCallFlowAudioResponse>($"Unknown audio type '{request.AudioType}'");
        }

        // TotalCount is the number of audios returned, with no paging.
        return new(new GetAllCallFlowAudioResponse { CallFlowAudios = audios.Select(ToResponse).ToList(), TotalCount = audios.Length });
    }

    /// <summary>
    /// Changes only the members given; a new file is written and replaces the path.
    /// </summary>
    public async Task<DialplanGenericResponse<UpdateCallFlowAudioResponse>> UpdateCallFlowAudioAsync(UpdateCallFlowAudioRequest request, CallContext context = default)
    {
        string tenantCode = ServiceResults.TenantCode(request.TenantCode, context);
        var audio = await repository.GetAsync(tenantCode, request.Id, context.CancellationToken).ConfigureAwait(false);
        if (audio is null)
            return ServiceResults.NotFound<UpdateCallFlowAudioResponse>(EntityName, request.Id);

        // Null means not given and keeps the stored value. An empty string counts as given and
        // overwrites. AudioType is never taken from the request, so an audio keeps its type.
        audio.Name = request.Name ?? audio.Name;
        audio.PriorityOrder = request.PriorityOrder ?? audio.PriorityOrder;
        audio.TextToSpeech = request.TextToSpeech ?? audio.TextToSpeech;
        audio.Description = request.Description ?? audio.Description;
        // Each upload is written under a new name, so the path always changes when bytes are sent.
        if (request.FileData is { Length: > 0 })
            audio.AudioFilePath = await SaveFileAsync(tenantCode, request.FileName, request.FileData, context.CancellationToken).ConfigureAwait(false);

        var updated = await repository.UpdateAsync(audio, context.CancellationToken).ConfigureAwait(false);

        return updated is null ? ServiceResults.BadRequest<UpdateCallFlowAudioResponse>("The call flow audio could not be saved") : new(new UpdateCallFlowAudioResponse { CallFlowAudio = ToResponse(updated) });
    }

    /// <summary>
    /// Soft delete.
    /// </summary>
    public async Task<DialplanGenericResponse<DeleteCallFlowAudioResponse>> DeleteCallFlowAudioAsync(DeleteCallFlowAudioRequest request, CallContext context = default)
    {
        // Any false from the repository is answered as not found.
        bool removed = await repository.RemoveAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken).ConfigureAwait(false);

        return removed ? new(new DeleteCallFlowAudioResponse { Success = true, Message = $"{EntityName} '{request.Id}' deleted" }) : ServiceResults.NotFound<DeleteCallFlowAudioResponse>(EntityName, request.Id);
    }

    /// <summary>
    /// Writes the upload as {AudioFolder}/{tenant}/{new id}_{file name} and answers its full path.
    /// </summary>
    private async Task<string> SaveFileAsync(string tenantCode, string fileName, byte[] fileData, CancellationToken cancellationToken)
    {
        // Without an AudioFolder setting the folder is "audio", relative to the working directory.
        // GetFullPath turns it into an absolute path, so the stored path does not depend on where
        // it is later read.
        string folder = Path.GetFullPath(Path.Combine(configuration["AudioFolder"] ?? "audio", tenantCode));
        // CreateDirectory does nothing when the folder exists, so the first upload for a tenant
        // makes the folder.
        Directory.CreateDirectory(folder);
        // The id prefix keeps two uploads with the same name from overwriting each other.
        // GetFileName keeps only the last part of the name, so "x/y/song.wav" becomes
        // "{id}_song.wav" in this folder. A null name gives "{id}_".
        string path = Path.Combine(folder, $"{Guid.NewGuid():N}_{Path.GetFileName(fileName ?? string.Empty)}");
        await File.WriteAllBytesAsync(path, fileData, cancellationToken).ConfigureAwait(false);
        return path;
    }

    /// <summary>
    /// AudioType goes out as the member's name, the same form that create and list parse.
    /// </summary>
    private static CallFlowAudioResponse ToResponse(CallFlowAudio audio) => new()
    {
        Id = audio.Id,
        TenantCode = audio.TenantCode,
        Name = audio.Name,
        AudioType = audio.AudioType.ToString(),
        PriorityOrder = audio.PriorityOrder,
        AudioFilePath = audio.AudioFilePath,
        TextToSpeech = audio.TextToSpeech,
        Description = audio.Description,
        CreatedDate = audio.CreatedDate
    };
}
