/*
 * Accepts JSON team and DDI dialplan setup requests over HTTP POST and relays each one to a
 * dialplan service found through service discovery. Both actions run the same sequence. They
 * reject a missing body, ask discovery for the service, and answer with a
 * ServiceNotAvaliableResponse when none is returned. They then build a call context from the
 * shared request data and the cancellation token, call the service, and pass either the result's
 * Error or the whole result to the base class's FormatResponse. Nothing is cached between
 * requests, so the service is looked up again on each call.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using CYVITIX.Dialplans.Contract.Models.DDIDialplan;
using CYVITIX.Dialplans.Contract.Models.TeamDialplan;
using CYVITIX.Dialplans.Contract.Services;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Discovery;
using CYVITIX.Service.Base.Services.Context;

namespace CYVITIX.Dialplans.Contract.Controllers
{
    /// <summary>
    /// Controller para operações de dialplan.
    /// Aceita JSON e converte para gRPC automaticamente.
    /// </summary>
    [Authorize]
    [ApiController]
    public class DialplanController : ApiController
    {
        /// <summary>
        /// Looked up on every action call instead of once in the constructor; a null lookup result
        /// is the signal that the dialplan service cannot be reached.
        /// </summary>
        private readonly IDiscoverableService<IDialplanService> _dialplanServiceDiscovery;
        /// <summary>
        /// Per-request data that both actions hand to ConfigureCallContext when building the
        /// context sent with the service call.
        /// </summary>
        private readonly IRequestData _requestData;

        /// <summary>
        /// Construtor do DialplanController.
        /// </summary>
        /// <param name="dialplanServiceDiscovery">Discovery para localizar o DialplanService.</param>
        /// <param name="logger">Logger para registrar eventos do controller.</param>
        public DialplanController(
            IDiscoverableService<IDialplanService> dialplanServiceDiscovery,
            ILogger<DialplanController> logger,
            IRequestData requestData)
            : base(logger)
        {
            _dialplanServiceDiscovery = dialplanServiceDiscovery;
            _requestData = requestData;
        }

        /// <summary>
        /// Configura dialplan para um team.
        /// </summary>
        /// <param name="request">Dados do team dialplan (JSON do Voip.Net.WebApi.Dot)</param>
        /// <param name="cancellationToken">Token de cancelamento da requisição</param>
        /// <returns>Resultado do dialplan gerado</returns>
        [HttpPost("teamsetup")]
        [Consumes("application/json")]
        [ProducesResponseType(typeof(ObjectResponse<TeamSetupResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        public async Task<IActionResult> SetupTeamAsync(
            [FromBody] TeamSetupRequest request,
            CancellationToken cancellationToken = default)
        {
            // A missing body ends the request here, before any discovery lookup is made.
            if (request == null)
            {
                return BadRequest("Request body is required");
            }

            var dialplanService = await _dialplanServiceDiscovery.GetServiceAsync(cancellationToken);

            if (dialplanService == null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IDialplanService)), nameof(SetupTeamAsync));

            // The context is built only once a service instance exists, and it carries the
            // caller's request data and cancellation token into the service call.
            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var result = await dialplanService.SetupTeamAsync(request, callContext);

            // IsError is nullable, and GetValueOrDefault maps null to false, so a result whose
            // flag was never set takes the success path. For example, IsError null returns the
            // full result, while IsError true returns only result.Error.
            if (result.IsError.GetValueOrDefault())
                return FormatResponse(result.Error);

            // On success the whole result is formatted, tagged with the action name.
            return FormatResponse(result, nameof(SetupTeamAsync));
        }

        /// <summary>
        /// Configura dialplan para um DDI.
        /// </summary>
        /// <param name="request">Dados do DDI dialplan (JSON do Voip.Net.WebApi.Dot)</param>
        /// <param name="cancellationToken">Token de cancelamento da requisição</param>
        /// <returns>Resultado do dialplan gerado</returns>
        [HttpPost("ddisetup")]
        [Consumes("application/json")]
        [ProducesResponseType(typeof(ObjectResponse<DDISetupResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        public async Task<IActionResult> SetupDDIAsync(
            [FromBody] DDISetupRequest request,
            CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                return BadRequest("Request body is required");
            }

            var dialplanService = await _dialplanServiceDiscovery.GetServiceAsync(cancellationToken);

            if (dialplanService == null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IDialplanService)), nameof(SetupDDIAsync));

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            // Mirrors SetupTeamAsync step for step; only the request type and the service method
            // differ.
            var result = await dialplanService.SetupDDIAsync(request, callContext);
            
            // As in SetupTeamAsync, a null IsError counts as success.
            if (result.IsError.GetValueOrDefault())
                return FormatResponse(result.Error);

            return FormatResponse(result, nameof(SetupDDIAsync));
        }
    }
}
