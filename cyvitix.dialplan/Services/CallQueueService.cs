using CYVITIX.DialplanPostgres;
using CYVITIX.DialplanPostgres.Repositories;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.CallQueue;
using CYVITIX.Dialplans.Contract.Services;
using ProtoBuf.Grpc;
using CallQueueResponse = CYVITIX.Dialplans.Contract.Models.CallQueue.CallQueueResponse;

namespace CYVITIX.Dialplan.Services;

/// <summary>
/// Call queues: their limits, music on hold and announcements.
/// </summary>
public class CallQueueService(IEntityRepository<CallQueue> repository) : ICallQueueService
{
    private const string EntityName = "Call queue";

    /// <summary>
    /// Keeps every member given; a limit or setting not given keeps the entity's default.
    /// </summary>
    public async Task<DialplanGenericResponse<CallQueueResponse>> CreateCallQueueAsync(CallQueueData request, CallContext context = default)
    {
        // Texts, paths and the announcement frequency are copied as given, nulls included. Only
        // the four members set below fall back to defaults.
        var queue = new CallQueue
        {
            Name = request.Name,
            EntryAnnouncementAudioPath = request.EntryAnnouncementAudioPath,
            EntryAnnouncementText = request.EntryAnnouncementText,
            PeriodicCallerAnnouncementFilePath = request.PeriodicCallerAnnouncementFilePath,
            PeriodicCallerAnnouncementText = request.PeriodicCallerAnnouncementText,
            PeriodicCallerAnnouncementFrequencySeconds = request.PeriodicCallerAnnouncementFrequencySeconds,
            ConnectingCallerAnnouncementFilePath = request.ConnectingCallerAnnouncementFilePath,
            ConnectingCallerAnnouncementText = request.ConnectingCallerAnnouncementText
        };
        // These are set after construction so that a null in the request keeps the value the
        // CallQueue initializer gave, instead of overwriting it.
        queue.RingStrategy = request.RingStrategy ?? queue.RingStrategy;
        queue.MaxWaitTimeSeconds = request.MaxWaitTimeSeconds ?? queue.MaxWaitTimeSeconds;
        queue.MaxQueueSize = request.MaxQueueSize ?? queue.MaxQueueSize;
        queue.MusicOnHoldClass = request.MusicOnHoldClass ?? queue.MusicOnHoldClass;

        var created = await repository.AddAsync(ServiceResults.TenantCode(request.TenantCode, context), queue, context.CancellationToken).ConfigureAwait(false);

        // A null from the repository means the add failed, and it is answered as a bad request.
        return created is null ? ServiceResults.BadRequest<CallQueueResponse>("The call queue could not be saved") : new(ToResponse(created));
    }

    public async Task<DialplanGenericResponse<GetCallQueueResponse>> GetCallQueueByIdAsync(GetCallQueueRequest request, CallContext context = default)
    {
        var queue = await repository.GetAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken).ConfigureAwait(false);

        return queue is null ? ServiceResults.NotFound<GetCallQueueResponse>(EntityName, request.Id) : new(new GetCallQueueResponse { CallQueue = ToResponse(queue) });
    }

    public async Task<DialplanGenericResponse<GetAllCallQueueByTenantResponse>> GetAllCallQueuesByTenantAsync(GetAllCallQueueByTenantRequest request, CallContext context = default)
    {
        var queues = await repository.GetAllForTenantCodeAsync(ServiceResults.TenantCode(request.TenantCode, context), context.CancellationToken).ConfigureAwait(false);

        return new(new GetAllCallQueueByTenantResponse { CallQueues = queues.Select(ToResponse).ToList(), TotalCount = queues.Length });
    }

    /// <summary>
    /// Changes only the members given.
    /// </summary>
    public async Task<DialplanGenericResponse<UpdateCallQueueResponse>> UpdateCallQueueAsync(UpdateCallQueueRequest request, CallContext context = default)
    {
        var queue = await repository.GetAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken).ConfigureAwait(false);
        if (queue is null)
            return ServiceResults.NotFound<UpdateCallQueueResponse>(EntityName, request.Id);

        // Null means not given and keeps the stored value. An empty string is a value, so a text
        // can be cleared to empty but not set back to null through this call.
        queue.Name = request.Name ?? queue.Name;
        queue.RingStrategy = request.RingStrategy ?? queue.RingStrategy;
        queue.MaxWaitTimeSeconds = request.MaxWaitTimeSeconds ?? queue.MaxWaitTimeSeconds;
        queue.MaxQueueSize = request.MaxQueueSize ?? queue.MaxQueueSize;
        queue.MusicOnHoldClass = request.MusicOnHoldClass ?? queue.MusicOnHoldClass;
        queue.EntryAnnouncementAudioPath = request.EntryAnnouncementAudioPath ?? queue.EntryAnnouncementAudioPath;
        queue.EntryAnnouncementText = request.EntryAnnouncementText ?? queue.EntryAnnouncementText;
        queue.PeriodicCallerAnnouncementFilePath = request.PeriodicCallerAnnouncementFilePath ?? queue.PeriodicCallerAnnouncementFilePath;
        queue.PeriodicCallerAnnouncementText = request.PeriodicCallerAnnouncementText ?? queue.PeriodicCallerAnnouncementText;
        queue.PeriodicCallerAnnouncementFrequencySeconds = request.PeriodicCallerAnnouncementFrequencySeconds ?? queue.PeriodicCallerAnnouncementFrequencySeconds;
        queue.ConnectingCallerAnnouncementFilePath = request.ConnectingCallerAnnouncementFilePath ?? queue.ConnectingCallerAnnouncementFilePath;
        queue.ConnectingCallerAnnouncementText = request.ConnectingCallerAnnouncementText ?? queue.ConnectingCallerAnnouncementText;

        // The queue is loaded for the same tenant first, so a request can only change a queue of
        // the tenant it resolves to.
        var updated = await repository.UpdateAsync(queue, context.CancellationToken).ConfigureAwait(false);

        return updated is null ? ServiceResults.BadRequest<UpdateCallQueueResponse>("The call queue could not be saved") : new(new UpdateCallQueueResponse { CallQueue = ToResponse(updated) });
    }

    /// <summary>
    /// Soft delete.
    /// </summary>
    public async Task<DialplanGenericResponse<DeleteCallQueueResponse>> DeleteCallQueueAsync(DeleteCallQueueRequest request, CallContext context = default)
    {
        bool removed = await repository.RemoveAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken).ConfigureAwait(false);

        return removed ? new(new DeleteCallQueueResponse { Success = true, Message = $"{EntityName} '{request.Id}' deleted" }) : ServiceResults.NotFound<DeleteCallQueueResponse>(EntityName, request.Id);
    }

    /// <summary>
    /// Create, get, list and update all answer through this method, so they return the same
    /// members. RingStrategy is passed through unconverted.
    /// </summary>
    internal static CallQueueResponse ToResponse(CallQueue queue) => new()
    {
        Id = queue.Id,
        TenantCode = queue.TenantCode,
        Name = queue.Name,
        RingStrategy = queue.RingStrategy,
        MaxWaitTimeSeconds = queue.MaxWaitTimeSeconds,
        MaxQueueSize = queue.MaxQueueSize,
        MusicOnHoldClass = queue.MusicOnHoldClass,
        EntryAnnouncementAudioPath = queue.EntryAnnouncementAudioPath,
        EntryAnnouncementText = queue.EntryAnnouncementText,
        PeriodicCallerAnnouncementFilePath = queue.PeriodicCallerAnnouncementFilePath,
        PeriodicCallerAnnouncementText = queue.PeriodicCallerAnnouncementText,
        PeriodicCallerAnnouncementFrequencySeconds = queue.PeriodicCallerAnnouncementFrequencySeconds,
        ConnectingCallerAnnouncementFilePath = queue.ConnectingCallerAnnouncementFilePath,
        ConnectingCallerAnnouncementText = queue.ConnectingCallerAnnouncementText,
        CreatedDate = queue.CreatedDate
    };
}
