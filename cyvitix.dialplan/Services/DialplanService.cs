/*
 * Handles create, read, update and soft delete of route destinations over gRPC, for one tenant at
 * a time. Each call resolves the tenant through ServiceResults.TenantCode, which takes the
 * request's code and otherwise the call's tenant-code header, and then goes through the
 * route-destination repository. The private ToResponse overloads turn entities into contract
 * responses. Failures come back as a DialplanGenericResponse holding a 400 or 404 GrpcError rather
 * than as exceptions. Only the lookup by id loads and returns the linked queue, voicemail, parent,
 * children and routing rules.
 */
using CYVITIX.DialplanPostgres;
using CYVITIX.DialplanPostgres.Repositories;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.RouteDstination;
using CYVITIX.Dialplans.Contract.Services;
using ProtoBuf.Grpc;

namespace CYVITIX.Dialplan.Services;

/// <summary>
/// Route destinations with their links (queue, voicemail, parent, children, routing rules), and
/// the team and DDI set-ups that make a whole dialplan at once.
/// </summary>
public partial class DialplanService(
    IEntityRepository<RouteDestination> repository,
    IEntityRepository<RoutingRule> routingRules,
    IEntityRepository<OverflowRule> overflowRules,
    CallFlowAudioService callFlowAudios,
    CallQueueService callQueues,
    VoicemailService voicemails,
    ScheduleProfileService scheduleProfiles) : IDialplanService
{
    /// <summary>
    /// Feeds the 404 messages, which read as "Route destination '&lt;id&gt;' not found".
    /// </summary>
    private const string EntityName = "Route destination";

    /// <summary>
    /// A link to a queue, voicemail or parent that doesn't exist is refused by the store.
    /// </summary>
    public async Task<DialplanGenericResponse<RouteDestinationResponse>> CreateRouteDestinationAsync(RouteDestinationRequest request, CallContext context = default)
    {
        // RouteType is set only here; the update below never changes it.
        var destination = new RouteDestination
        {
            RouteType = request.RouteType,
            Name = request.Name,
            Timezone = request.Timezone,
            CallQueueId = request.CallQueueId,
            VoicemailConfigId = request.VoicemailConfigId,
            RouteCode = request.RouteCode,
            ParentRouteDestinationId = request.ParentRouteDestinationId
        };
        // An empty or null request tenant code falls back to the call's tenant-code header. A null
        // result from the store is answered as a 400 with a fixed message.
        var created = await repository.AddAsync(ServiceResults.TenantCode(request.TenantCode, context), destination, context.CancellationToken).ConfigureAwait(false);

        return created is null ? ServiceResults.BadRequest<RouteDestinationResponse>("The route destination could not be saved") : new(ToResponse(created));
    }

    public async Task<DialplanGenericResponse<GetAllRouteDestinationByTenantResponse>> GetRouteDestinationsByTenantAsync(GetAllRouteDestinationByTenantRequest request, CallContext context = default)
    {
        var destinations = await repository.GetAllForTenantCodeAsync(ServiceResults.TenantCode(request.TenantCode, context), context.CancellationToken).ConfigureAwait(false);

        // TotalCount is the length of the array the repository gives, so it always equals the
        // number of items returned; there is no paging.
        return new(new GetAllRouteDestinationByTenantResponse { RouteDestinations = destinations.Select(ToResponse).ToList(), TotalCount = destinations.Length });
    }

    /// <summary>
    /// The destination with its queue, voicemail, parent, children and routing rules.
    /// </summary>
    public async Task<DialplanGenericResponse<GetRouteDestinationResponse>> GetRouteDestinationByIdAsync(GetRouteDestinationRequest request, CallContext context = default)
    {
        // The five expressions name the links to load with the destination, and the mapping below
        // reads each of them.
        var destination = await repository.GetAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken,
            d => d.CallQueue, d => d.VoicemailConfig, d => d.ParentRouteDestination, d => d.ChildrenRouteDestinations, d => d.RoutingRules).ConfigureAwait(false);
        if (destination is null)
            return ServiceResults.NotFound<GetRouteDestinationResponse>(EntityName, request.Id);

        var response = ToResponse(destination);
        // Reuses CallQueueService's static mapping for the queue instead of a local one.
        response.CallQueue = destination.CallQueue is null ? null : CallQueueService.ToResponse(destination.CallQueue);
        // The voicemail goes through the VoicemailConfigResponse mapping below, not
        // VoicemailService's fuller one.
        response.VoicemailConfig = destination.VoicemailConfig is null ? null : ToResponse(destination.VoicemailConfig);
        response.ParentRouteDestination = destination.ParentRouteDestination is null ? null : ToResponse(destination.ParentRouteDestination);
        // Children marked IsDeleted are dropped, and the rest keep the order they were loaded in.
        response.ChildrenRouteDestinations = destination.ChildrenRouteDestinations.Where(child => !child.IsDeleted).Select(ToResponse).ToList();
        // Deleted rules are dropped and the rest are sorted ascending by PriorityOrder, so
        // priorities 3, 1, 2 come back as 1, 2, 3. Ties keep their loaded order because OrderBy is
        // stable.
        response.RoutingRules = destination.RoutingRules.Where(rule => !rule.IsDeleted).OrderBy(rule => rule.PriorityOrder).Select(ToResponse).ToList();

        return new(new GetRouteDestinationResponse { RouteDestination = response });
    }

    /// <summary>
    /// Changes only the members given.
    /// </summary>
    public async Task<DialplanGenericResponse<UpdateRouteDestinationResponse>> UpdateRouteDestinationAsync(UpdateRouteDestinationRequest request, CallContext context = default)
    {
        // Loaded without links, since the update only touches ids and plain members.
        var destination = await repository.GetAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken).ConfigureAwait(false);
        if (destination is null)
            return ServiceResults.NotFound<UpdateRouteDestinationResponse>(EntityName, request.Id);

        // A null member keeps the stored value, so none of these, links included, can be set to
        // null through this call. An empty string is not null and does replace the value.
        destination.Name = request.Name ?? destination.Name;
        destination.Timezone = request.Timezone ?? destination.Timezone;
        destination.CallQueueId = request.CallQueueId ?? destination.CallQueueId;
        destination.VoicemailConfigId = request.VoicemailConfigId ?? destination.VoicemailConfigId;
        destination.RouteCode = request.RouteCode ?? destination.RouteCode;
        destination.ParentRouteDestinationId = request.ParentRouteDestinationId ?? destination.ParentRouteDestinationId;

        // The entity already carries its tenant, so no tenant code is passed here.
        var updated = await repository.UpdateAsync(destination, context.CancellationToken).ConfigureAwait(false);

        // A null result from the store is answered as a 400, the same as on create.
        return updated is null ? ServiceResults.BadRequest<UpdateRouteDestinationResponse>("The route destination could not be saved") : new(new UpdateRouteDestinationResponse { RouteDestination = ToResponse(updated) });
    }

    /// <summary>
    /// Soft delete.
    /// </summary>
    public async Task<DialplanGenericResponse<DeleteRouteDestinationResponse>> DeleteRouteDestinationAsync(DeleteRouteDestinationRequest request, CallContext context = default)
    {
        // A false result is answered as a 404, with the same message as a failed lookup.
        bool removed = await repository.RemoveAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken).ConfigureAwait(false);

        return removed ? new(new DeleteRouteDestinationResponse()) : ServiceResults.NotFound<DeleteRouteDestinationResponse>(EntityName, request.Id);
    }

    /// <summary>
    /// The destination's own members, without its links.
    /// </summary>
    private static RouteDestinationResponse ToResponse(RouteDestination destination) => new()
    {
        Id = destination.Id,
        TenantCode = destination.TenantCode,
        RouteType = destination.RouteType,
        Name = destination.Name,
        Timezone = destination.Timezone,
        CallQueueId = destination.CallQueueId,
        VoicemailConfigId = destination.VoicemailConfigId,
        RouteCode = destination.RouteCode,
        ParentRouteDestinationId = destination.ParentRouteDestinationId,
        CreatedDate = destination.CreatedDate
    };

    /// <summary>
    /// Maps GreetingText to GreetingMessage, and a null ModifiedDate to the default value for
    /// UpdatedAt.
    /// </summary>
    private static VoicemailConfigResponse ToResponse(Voicemail voicemail) => new()
    {
        Id = voicemail.Id,
        TenantCode = voicemail.TenantCode,
        Name = voicemail.Name,
        GreetingMessage = voicemail.GreetingText,
        CreatedDate = voicemail.CreatedDate,
        UpdatedAt = voicemail.ModifiedDate ?? default
    };

    /// <summary>
    /// Interpolation turns the action and trigger values into text; a null value becomes an empty
    /// string, not null.
    /// </summary>
    private static RoutingRuleResponse ToResponse(RoutingRule rule) => new()
    {
        Id = rule.Id,
        TenantCode = rule.TenantCode,
        PriorityOrder = rule.PriorityOrder,
        Action = $"{rule.ActionApp}",
        ActionAppData = rule.ActionAppData,
        OnActionFailureTriggerEvent = $"{rule.OnActionFailureTriggerEvent}",
        OnActionSuccessTriggerEvent = $"{rule.OnActionSuccessTriggerEvent}",
        IsEnabled = rule.IsEnabled,
        CreatedDate = rule.CreatedDate
    };
}
