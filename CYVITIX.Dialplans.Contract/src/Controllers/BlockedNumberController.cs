/*
 * Exposes an authorized HTTP API for reading, adding and removing a tenant's blocked numbers by
 * relaying each request to an IBlockedNumberService found through discovery and called over gRPC.
 * Every action follows the same sequence. It resolves the service, or returns a
 * service-unavailable response when none is found. It builds a call context from the injected
 * per-request data and the cancellation token, awaits the remote call, and then formats either the
 * returned error or the whole response. Only the GET action builds its own gRPC request; the add
 * and remove actions forward their request bodies as received.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using ProtoBuf.Grpc;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.BlockedNumber;
using CYVITIX.Dialplans.Contract.Services;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;

namespace CYVITIX.Dialplans.Contract.Controllers
{
    /// <summary>
    /// APIs for managing blocked numbers within the system.
    /// </summary>
    [Authorize]
    [ApiController]
    public class BlockedNumberController : ApiController
    {
        /// <summary>
        /// Discovery is queried again at the start of every action, so each request works with
        /// whatever instance is returned at that moment, or with null when none is found.
        /// </summary>
        private readonly IDiscoverableService<IBlockedNumberService> _blockedNumberServiceDiscovery;
        /// <summary>
        /// Holds per-request caller data. It supplies the fallback tenant code for the GET action
        /// and is the input to ConfigureCallContext in all three actions.
        /// </summary>
        private readonly IRequestData _requestData;

        public BlockedNumberController(
            IDiscoverableService<IBlockedNumberService> blockedNumberServiceDiscovery,
            ILogger<BlockedNumberController> logger,
            IRequestData requestData) : base(logger)
        {
            _blockedNumberServiceDiscovery = blockedNumberServiceDiscovery;
            _requestData = requestData;
        }

        /// <summary>
        /// Get blocked numbers
        /// </summary>
        /// <param name="tenantCode"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>A Blocked number list</returns>
        /// <response code="200">Returns a blocked number list</response>
        /// <response code="503">Service not available</response>
        [HttpGet]
        [ProducesResponseType(typeof(GenericResponse<BlockedNumberResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        public async Task<IActionResult> GetBlockedNumbersAsync([FromQuery] string tenantCode, CancellationToken cancellationToken = default)
        {
            IBlockedNumberService service = await _blockedNumberServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

            // A null service means discovery found no instance. The action stops here, before any
            // request object is built or any remote call is made.
            if (service is null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IBlockedNumberService)), nameof(GetBlockedNumbersAsync));

            // The query value wins when present. For example, GET ?tenantCode=abc sends abc, while
            // a request with no tenantCode parameter sends the caller's own tenant code from
            // request data.
            GetBlockedNumbersRequest grpcRequest = new()
            {
                TenantCode = tenantCode ?? _requestData.TenantCode,

            };

            // The context is built only after a service has been found, and it carries the
            // caller's request data and cancellation token into the remote call.
            CallContext context = ConfigureCallContext(_requestData, cancellationToken);

            DialplanGenericResponse<BlockedNumberResponse> apiResponse = await service.GetBlockedNumbersAsync(grpcRequest, context).ConfigureAwait(false);

            // When the response carries an Error, only the error is formatted, so any data fields
            // in that response are not returned to the client.
            if (apiResponse.Error is not null)
                return FormatResponse(apiResponse.Error);

            return FormatResponse(apiResponse, nameof(GetBlockedNumbersAsync));
        }

        /// <summary>
        /// Add blocked number list
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>A Blocked Number</returns>
        /// <response code="200">Success</response>
        /// <response code="400">Bad request</response>
        /// <response code="503">Service not available</response>
        [HttpPost("add")]
        [ProducesResponseType(typeof(GenericResponse<BlockedNumberResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(GenericResponse<BlockedNumberResponse>), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        public async Task<IActionResult> AddBlockedNumbersAsync([FromBody] AddBlockedNumbersRequest request, CancellationToken cancellationToken = default)
        {
            IBlockedNumberService service = await _blockedNumberServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

            if (service is null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IBlockedNumberService)), nameof(AddBlockedNumbersAsync));

            CallContext context = ConfigureCallContext(_requestData, cancellationToken);

            // The body is forwarded as is. Its TenantCode defaults to an empty string when omitted
            // and, unlike in the GET action, is not replaced from request data.
            DialplanGenericResponse<BlockedNumberResponse> apiResponse = await service.AddBlockedNumbersAsync(request, context).ConfigureAwait(false);

            if (apiResponse.Error is not null)
                return FormatResponse(apiResponse.Error);

            return FormatResponse(apiResponse, nameof(AddBlockedNumbersAsync));
        }

        /// <summary>
        /// Remove blocked number list
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>A Blocked number</returns>
        /// <response code="200">Success</response>
        /// <response code="404">Not found</response>
        /// <response code="503">Service not available</response>
        [HttpPost("remove")]
        [ProducesResponseType(typeof(GenericResponse<BlockedNumberResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(GenericResponse<BlockedNumberResponse>), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        public async Task<IActionResult> RemoveBlockedNumbersAsync([FromBody] RemoveBlockedNumbersRequest request, CancellationToken cancellationToken = default)
        {
            IBlockedNumberService service = await _blockedNumberServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);

            if (service is null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IBlockedNumberService)), nameof(RemoveBlockedNumbersAsync));

            CallContext context = ConfigureCallContext(_requestData, cancellationToken);

            // Uses the same forwarding as the add action. The remove request has the same two
            // fields and field orders as the add request.
            DialplanGenericResponse<BlockedNumberResponse> apiResponse = await service.RemoveBlockedNumbersAsync(request, context).ConfigureAwait(false);

            if (apiResponse.Error is not null)
                return FormatResponse(apiResponse.Error);

            return FormatResponse(apiResponse, nameof(RemoveBlockedNumbersAsync));
        }
    }
}
