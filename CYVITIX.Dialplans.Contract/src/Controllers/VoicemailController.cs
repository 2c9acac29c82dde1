/*
 * Exposes voicemail create, read, list, update and delete over HTTP by forwarding each call to a
 * gRPC voicemail service that is looked up through discovery at the time of the request. Every
 * action runs the same steps in the same order: resolve the service, return a not-available
 * response if none is found, build or fill in the request, build a call context from the current
 * request data, call the service, then format either the returned error or the result. The
 * controller keeps no state between calls beyond the two injected dependencies.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using ProtoBuf.Grpc;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.Voicemail;
using CYVITIX.Dialplans.Contract.Services;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;
using ApiController = CYVITIX.Service.Base.Controllers.ApiController;

namespace CYVITIX.Dialplans.Contract.Controllers;
#region snippet_VoicemailController

/// <summary>
/// Authorization applies to every action here. The MVC attribute is written with its full name
/// because the ApiController alias above names the base class instead.
/// </summary>
[Authorize]
[Microsoft.AspNetCore.Mvc.ApiController]
public class VoicemailController : ApiController
{
    /// <summary>
    /// Asked again in each action rather than once in the constructor, so every call sees whatever
    /// instance discovery returns at that moment. A null result means no service instance was
    /// found.
    /// </summary>
    private readonly IDiscoverableService<IVoicemailService> _voicemailServiceDiscovery;
    /// <summary>
    /// Supplies the tenant code used when a caller gives none, and is the input for each gRPC call
    /// context.
    /// </summary>
    private readonly IRequestData                            _requestData;
    
    public VoicemailController(
            IDiscoverableService<IVoicemailService> voicemailServiceDiscovery,
            ILogger<VoicemailController>            logger,
            IRequestData                            requestData) : base(logger)
        {
        _voicemailServiceDiscovery = voicemailServiceDiscovery;
        _requestData               = requestData;
    }

    [HttpPost]
    [ProducesResponseType(typeof(GenericResponse<VoicemailResponse>), StatusCodes.Status201Created)]
    [ProducesResponseType(typeof(GenericResponse<VoicemailResponse>), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(GenericResponse<VoicemailResponse>), StatusCodes.Status500InternalServerError)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> CreateVoicemailAsync(
        [FromBody] VoicemailData request,
        CancellationToken        cancellationToken = default)
    {
        // The HTTP request's cancellation token is passed to discovery, so an aborted request can
        // end the lookup before anything else runs.
        var service = await _voicemailServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        
        if (service is null)
        {
            // Returns early with the interface and action names. The attributes above declare this
            // outcome as 503.
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IVoicemailService)), nameof(CreateVoicemailAsync));
        }
        
        // Built only after a service has been found. It is created from the request data and this
        // action's token, and the base class turns them into the CallContext that goes with the
        // gRPC call.
        var grpcContext = ConfigureCallContext(_requestData, cancellationToken);
        // The body is forwarded exactly as bound. Unlike the other actions, no tenant-code
        // fallback is applied here.
        var response = await service.CreateVoicemailAsync(request, grpcContext).ConfigureAwait(false);
        
        // A non-null Error wins over any other content, so only the error is formatted and the
        // rest of the response is dropped.
        if (response.Error is not null)
        {
            return FormatResponse(response.Error);
        }
        
        return FormatResponse(response, nameof(CreateVoicemailAsync));
    }

    [HttpGet("{id}")]
    [ProducesResponseType(typeof(GenericResponse<GetVoicemailResponse>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(GenericResponse<GetVoicemailResponse>), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> GetVoicemailByIdAsync(
        [FromRoute]  string id,
        [FromQuery]  string? tenantCode,
        CancellationToken   cancellationToken = default)
    {
        var service = await _voicemailServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        
        if (service is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IVoicemailService)), nameof(GetVoicemailByIdAsync));
        }
        
        // The query value takes priority. For example, a request to abc?tenantCode=T1 sends T1,
        // while the same request without the query sends the caller's TenantCode from the request
        // data.
        var request = new GetVoicemailRequest
        {
            Id         = id,
            TenantCode = tenantCode ?? _requestData.TenantCode
        };

        var grpcContext = ConfigureCallContext(_requestData, cancellationToken);
        var response = await service.GetVoicemailByIdAsync(request, grpcContext).ConfigureAwait(false);
        
        if (response.Error is not null)
        {
            return FormatResponse(response.Error);
        }
        
        return FormatResponse(response, nameof(GetVoicemailByIdAsync));
    }

    [HttpGet]
    [ProducesResponseType(typeof(GenericResponse<GetAllVoicemailByTenantResponse>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> GetAllVoicemailsByTenantAsync(
        [FromQuery] string? tenantCode,
        CancellationToken   cancellationToken = default)
    {
        var service = await _voicemailServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        
        if (service is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IVoicemailService)),
                                  nameof(GetAllVoicemailsByTenantAsync));
        }
        
        // Applies the same tenant fallback as the single-item read, but with no id, so the service
        // receives only the tenant scope.
        var request = new GetAllVoicemailByTenantRequest
        {
            TenantCode = tenantCode ?? _requestData.TenantCode
        };

        var grpcContext = ConfigureCallContext(_requestData, cancellationToken);
        var response = await service.GetAllVoicemailsByTenantAsync(request, grpcContext).ConfigureAwait(false);
        
        if (response.Error is not null)
        {
            return FormatResponse(response.Error);
        }
        
        return FormatResponse(response, nameof(GetAllVoicemailsByTenantAsync));
    }

    [HttpPut("{id}")]
    [ProducesResponseType(typeof(GenericResponse<UpdateVoicemailResponse>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(GenericResponse<UpdateVoicemailResponse>), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(GenericResponse<UpdateVoicemailResponse>), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> UpdateVoicemailAsync(
        [FromRoute] string id,
        [FromBody]  UpdateVoicemailRequest request,
        CancellationToken cancellationToken = default)
    {
        var service = await _voicemailServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        
        if (service is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IVoicemailService)), nameof(UpdateVoicemailAsync));
        }

        // The route id always overwrites any Id sent in the body, so the URL decides which
        // voicemail is updated.
        request.Id         = id;
        // Keeps a tenant code supplied in the body and fills it from the request data only when it
        // is null. This changes the bound request object in place before it is sent.
        request.TenantCode ??= _requestData.TenantCode;
        var grpcContext = ConfigureCallContext(_requestData, cancellationToken);
        var response = await service.UpdateVoicemailAsync(request, grpcContext).ConfigureAwait(false);
        
        if (response.Error is not null)
        {
            return FormatResponse(response.Error);
        }
        
        return FormatResponse(response, nameof(UpdateVoicemailAsync));
    }

    [HttpDelete("{id}")]
    [ProducesResponseType(typeof(GenericResponse<DeleteVoicemailResponse>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(GenericResponse<DeleteVoicemailResponse>), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> DeleteVoicemailAsync(
        [FromRoute]  string id,
        [FromQuery]  string? tenantCode,
        CancellationToken   cancellationToken = default)
    {
        var service = await _voicemailServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        
        if (service is null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse(nameof(IVoicemailService)), nameof(DeleteVoicemailAsync));
        }
        
        // Builds the delete request from the route id and the query tenant, falling back to the
        // request data exactly as the read does.
        var request = new DeleteVoicemailRequest
        {
            Id         = id,
            TenantCode = tenantCode ?? _requestData.TenantCode
        };

        var grpcContext = ConfigureCallContext(_requestData, cancellationToken);
        var response = await service.DeleteVoicemailAsync(request, grpcContext).ConfigureAwait(false);
        
        if (response.Error is not null)
        {
            return FormatResponse(response.Error);
        }
        
        return FormatResponse(response, nameof(DeleteVoicemailAsync));
    }
    #endregion
}
