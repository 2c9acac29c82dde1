/*
 * Exposes create, read, list, update and delete HTTP actions for call queues and forwards each one
 * to an ICallQueueService found through service discovery on every request. Each action returns a
 * ServiceNotAvaliableResponse when discovery yields null, then builds a call context from
 * IRequestData and the cancellation token, calls the service, and formats either response.Error or
 * the response. Create and update take JSON bodies bound directly to contract models and pass them
 * on, while get, list and delete build their requests from route and query values. A missing
 * tenant code falls back to the tenant in IRequestData everywhere except create.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;
using CYVITIX.Dialplans.Contract.Services;

namespace CYVITIX.Dialplans.Contract.Controllers;

/// <summary>
/// Controller for managing call queues.
/// </summary>
[Authorize]
[ApiController]
public class CallQueueController : ApiController
{
    /// <summary>
    /// Resolved anew in each action, so a service that becomes unavailable between requests is
    /// reported per request instead of failing later.
    /// </summary>
    private readonly IDiscoverableService<ICallQueueService> _callQueueServiceDiscovery;
    /// <summary>
    /// Supplies the fallback tenant code and the data each action hands to ConfigureCallContext.
    /// </summary>
    private readonly IRequestData _requestData;

    /// <summary>
    /// Initializes a new instance of the <see cref="CallQueueController"/> class.
    /// </summary>
    /// <param name="callQueueServiceDiscovery">The service discovery instance for the call queue service.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="requestData">The request data.</param>
    public CallQueueController(IDiscoverableService<ICallQueueService> callQueueServiceDiscovery, ILogger<CallQueueController> logger, IRequestData requestData) : base(logger)
    {
        _callQueueServiceDiscovery = callQueueServiceDiscovery;
        _requestData = requestData;
    }

    /// <summary>
    /// Creates a new call queue.
    /// </summary>
    /// <param name="request">The create call queue request.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>An <see cref="IActionResult"/> containing the call queue creation details.</returns>
    [HttpPost]
    [ProducesResponseType(typeof(GenericResponse<CYVITIX.Dialplans.Contract.Models.CallQueue.CallQueueResponse>), StatusCodes.Status201Created)]
    [ProducesResponseType(typeof(GenericResponse<CYVITIX.Dialplans.Contract.Models.CallQueue.CallQueueResponse>), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(GenericResponse<CYVITIX.Dialplans.Contract.Models.CallQueue.CallQueueResponse>), StatusCodes.Status500InternalServerError)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> CreateCallQueueAsync([FromBody] CYVITIX.Dialplans.Contract.Models.CallQueue.CallQueueData request, CancellationToken cancellationToken = default)
    {
        // A null service means no instance was found, and the 503 response is returned before the
        // body is used.
        var callQueueService = await _callQueueServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (callQueueService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse("ICallQueueService"), nameof(CreateCallQueueAsync));
        }

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // The bound body is sent unchanged, so its tenant code is whatever the client supplied,
        // with no fallback to IRequestData.
        var response = await callQueueService.CreateCallQueueAsync(request, callContext).ConfigureAwait(false);

        // Errors are reported in response.Error, and a non-null error replaces the payload in the
        // result.
        if (response.Error != null)
        {
            return FormatResponse(response.Error);
        }

        // Unlike the call flow audio create action, success goes through FormatResponse here and
        // does not set 201 directly.
        return FormatResponse(response, nameof(CreateCallQueueAsync));
    }

    /// <summary>
    /// Gets a call queue by id.
    /// </summary>
    /// <param name="id">The id of the call queue.</param>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>An <see cref="IActionResult"/> containing the call queue details.</returns>
    [HttpGet("{id}")]
    [ProducesResponseType(typeof(GenericResponse<CYVITIX.Dialplans.Contract.Models.CallQueue.GetCallQueueResponse>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(GenericResponse<CYVITIX.Dialplans.Contract.Models.CallQueue.GetCallQueueResponse>), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> GetCallQueueByIdAsync([FromRoute] string id, [FromQuery] string tenantCode, CancellationToken cancellationToken = default)
    {
        var callQueueService = await _callQueueServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (callQueueService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse("ICallQueueService"), nameof(GetCallQueueByIdAsync));
        }

        // A query tenantCode overrides the one in IRequestData, so omitting it looks the queue up
        // under the caller's own tenant.
        var request = new CYVITIX.Dialplans.Contract.Models.CallQueue.GetCallQueueRequest
        {
            Id = id,
            TenantCode = tenantCode ?? _requestData.TenantCode
        };

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // The route id is passed through unchecked, so the service alone decides whether the queue
        // exists.
        var response = await callQueueService.GetCallQueueByIdAsync(request, callContext).ConfigureAwait(false);

        if (response.Error != null)
        {
            return FormatResponse(response.Error);
        }

        return FormatResponse(response, nameof(GetCallQueueByIdAsync));
    }

    /// <summary>
    /// Gets all call queues by tenant.
    /// </summary>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>An <see cref="IActionResult"/> containing the call queues.</returns>
    [HttpGet]
    [ProducesResponseType(typeof(GenericResponse<CYVITIX.Dialplans.Contract.Models.CallQueue.GetAllCallQueueByTenantResponse>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> GetAllCallQueuesByTenantAsync([FromQuery] string tenantCode, CancellationToken cancellationToken = default)
    {
        var callQueueService = await _callQueueServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (callQueueService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse("ICallQueueService"), nameof(GetAllCallQueuesByTenantAsync));
        }

        // Unlike the call flow audio list action, there is no string.Empty fallback, so the tenant
        // code can reach the service as null when neither source has one.
        var request = new CYVITIX.Dialplans.Contract.Models.CallQueue.GetAllCallQueueByTenantRequest
        {
            TenantCode = tenantCode ?? _requestData.TenantCode
        };

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var response = await callQueueService.GetAllCallQueuesByTenantAsync(request, callContext).ConfigureAwait(false);

        if (response.Error != null)
        {
            return FormatResponse(response.Error);
        }

        return FormatResponse(response, nameof(GetAllCallQueuesByTenantAsync));
    }

    /// <summary>
    /// Updates a call queue.
    /// </summary>
    /// <param name="id">The id of the call queue.</param>
    /// <param name="request">The update call queue request.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>An <see cref="IActionResult"/> containing the updated call queue details.</returns>
    [HttpPut("{id}")]
    [ProducesResponseType(typeof(GenericResponse<CYVITIX.Dialplans.Contract.Models.CallQueue.UpdateCallQueueResponse>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(GenericResponse<CYVITIX.Dialplans.Contract.Models.CallQueue.UpdateCallQueueResponse>), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(GenericResponse<CYVITIX.Dialplans.Contract.Models.CallQueue.UpdateCallQueueResponse>), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> UpdateCallQueueAsync([FromRoute] string id, [FromBody] CYVITIX.Dialplans.Contract.Models.CallQueue.UpdateCallQueueRequest request, CancellationToken cancellationToken = default)
    {
        var callQueueService = await _callQueueServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (callQueueService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse("ICallQueueService"), nameof(UpdateCallQueueAsync));
        }

        // The route id overwrites any Id in the body, so PUT /x with a body id of y updates x.
        request.Id = id;
        // Only a null tenant is replaced, so a tenant code given in the body is kept as it is, and
        // this action has no tenantCode query parameter.
        request.TenantCode ??= _requestData.TenantCode;

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // The body object changed in place above is the same instance that is sent to the service.
        var response = await callQueueService.UpdateCallQueueAsync(request, callContext).ConfigureAwait(false);

        if (response.Error != null)
        {
            return FormatResponse(response.Error);
        }

        return FormatResponse(response, nameof(UpdateCallQueueAsync));
    }

    /// <summary>
    /// Deletes a call queue.
    /// </summary>
    /// <param name="id">The id of the call queue.</param>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>An <see cref="IActionResult"/> containing the deleted call queue details.</returns>
    [HttpDelete("{id}")]
    [ProducesResponseType(typeof(GenericResponse<CYVITIX.Dialplans.Contract.Models.CallQueue.DeleteCallQueueResponse>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(GenericResponse<CYVITIX.Dialplans.Contract.Models.CallQueue.DeleteCallQueueResponse>), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> DeleteCallQueueAsync([FromRoute] string id, [FromQuery] string tenantCode, CancellationToken cancellationToken = default)
    {
        var callQueueService = await _callQueueServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (callQueueService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse("ICallQueueService"), nameof(DeleteCallQueueAsync));
        }

        // The delete request is built from the route id and the query tenant, falling back to the
        // tenant in IRequestData.
        var request = new CYVITIX.Dialplans.Contract.Models.CallQueue.DeleteCallQueueRequest
        {
            Id = id,
            TenantCode = tenantCode ?? _requestData.TenantCode
        };

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // Whatever the service returns is passed to FormatResponse, including the deleted queue
        // details in the declared response type.
        var response = await callQueueService.DeleteCallQueueAsync(request, callContext).ConfigureAwait(false);

        if (response.Error != null)
        {
            return FormatResponse(response.Error);
        }

        return FormatResponse(response, nameof(DeleteCallQueueAsync));
    }
}
