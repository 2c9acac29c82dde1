/*
 * Exposes create, get-by-id, list, update and delete HTTP endpoints for schedule profiles and
 * relays each one to a schedule profile service found through service discovery. Every action
 * first asks discovery for the service and returns a ServiceNotAvaliableResponse when none comes
 * back, so no request object is built when the service is unreachable. The read, update and delete
 * actions fill in the tenant code from the shared request data whenever the caller leaves it null,
 * while create passes its body through untouched. Each call carries a context built from that same
 * request data and the cancellation token. Failure is recognised by a non-null Error on the
 * result, which is then formatted instead of the whole result.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using CYVITIX.Dialplans.Contract.Models.ScheduleProfile;
using CYVITIX.Dialplans.Contract.Services;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;

namespace CYVITIX.Dialplans.Contract.Controllers
{
    /// <summary>
    /// Controller para gerenciamento de perfis de agenda.
    /// Aceita JSON e converte para gRPC automaticamente.
    /// </summary>
    [Authorize]
    [ApiController]
    public class ScheduleProfileController : ApiController
    {
        /// <summary>
        /// Queried anew by each action; a null answer means the schedule profile service is
        /// unavailable and ends the action early.
        /// </summary>
        private readonly IDiscoverableService<IScheduleProfileService> _scheduleProfileServiceDiscovery;
        /// <summary>
        /// Shared per-request data that supplies the fallback tenant code for the read, update and
        /// delete actions and feeds ConfigureCallContext in every action.
        /// </summary>
        private readonly IRequestData _requestData;

        /// <summary>
        /// Construtor do ScheduleProfileController.
        /// </summary>
        /// <param name="scheduleProfileServiceDiscovery">Discovery para localizar o ScheduleProfileService.</param>
        /// <param name="logger">Logger para registrar eventos do controller.</param>
        public ScheduleProfileController(
            IDiscoverableService<IScheduleProfileService> scheduleProfileServiceDiscovery,
            ILogger<ScheduleProfileController> logger,
            IRequestData requestData)
            : base(logger)
        {
            _scheduleProfileServiceDiscovery = scheduleProfileServiceDiscovery;
            _requestData = requestData;
        }

        /// <summary>
        /// Cria um novo perfil de agenda (ScheduleProfile).
        /// Síncrono - executa imediatamente e retorna o resultado.
        /// </summary>
        /// <param name="request">Dados da requisição (TenantCode extraído do JWT)</param>
        /// <param name="cancellationToken">Token de cancelamento da requisição</param>
        /// <returns>ScheduleProfileResponse ou erro</returns>
        [HttpPost]
        [ProducesResponseType(typeof(GenericResponse<ScheduleProfileResponse>), StatusCodes.Status201Created)]
        [ProducesResponseType(typeof(GenericResponse<ScheduleProfileResponse>), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(GenericResponse<ScheduleProfileResponse>), StatusCodes.Status500InternalServerError)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        public async Task<IActionResult> CreateScheduleProfileAsync(
            [FromBody] ScheduleProfileData request,
            CancellationToken cancellationToken = default)
        {

            // Lookup is the first step of the action body; no tenant fallback is applied in this
            // action.
            var scheduleProfileService = await _scheduleProfileServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (scheduleProfileService == null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IScheduleProfileService)),
                    nameof(CreateScheduleProfileAsync));

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            // The body bound from JSON is passed to the service unchanged, together with the call
            // context.
            var result = await scheduleProfileService.CreateScheduleProfileAsync(request, callContext)
                .ConfigureAwait(false);

            // Failure is detected by a non-null Error object rather than the IsError flag checked
            // by the dialplan actions; only the Error is formatted in that case.
            if (result.Error != null)
                return FormatResponse(result.Error);

            return FormatResponse(result, nameof(CreateScheduleProfileAsync));
        }

        /// <summary>
        /// Obtém um perfil de agenda por ID.
        /// </summary>
        /// <param name="id">ID do perfil de agenda</param>
        /// <param name="tenantCode">Código do tenant</param>
        /// <param name="cancellationToken">Token de cancelamento da requisição</param>
        /// <returns>Perfil de agenda ou null se não encontrado</returns>
        [HttpGet("{id}")]
        [ProducesResponseType(typeof(GenericResponse<GetScheduleProfileResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(GenericResponse<GetScheduleProfileResponse>), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        public async Task<IActionResult> GetScheduleProfileByIdAsync(
            [FromRoute] string id,
            [FromQuery] string tenantCode,
            CancellationToken cancellationToken = default)
        {

            // The tenantCode query parameter is not used until the service is confirmed available.
            var scheduleProfileService = await _scheduleProfileServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (scheduleProfileService == null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IScheduleProfileService)),
                    nameof(GetScheduleProfileByIdAsync));

            // The query tenant code is used when present, and a null one is replaced by the code
            // from the request data. For example, ?tenantCode=T1 sends T1, while a request without
            // that query value sends _requestData.TenantCode.
            var request = new GetScheduleProfileRequest
            {
                Id = id,
                TenantCode = tenantCode ?? _requestData.TenantCode
            };

            // Built after the request object, from the same request data that may have supplied
            // the tenant code above.
            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var result = await scheduleProfileService.GetScheduleProfileByIdAsync(request, callContext)
                .ConfigureAwait(false);

            if (result.Error != null)
                return FormatResponse(result.Error);

            return FormatResponse(result, nameof(GetScheduleProfileByIdAsync));
        }

        /// <summary>
        /// Obtém todos os perfis de agenda do tenant.
        /// </summary>
        /// <param name="tenantCode">Código do tenant</param>
        /// <param name="cancellationToken">Token de cancelamento da requisição</param>
        /// <returns>Lista de perfis de agenda</returns>
        [HttpGet]
        [ProducesResponseType(typeof(GenericResponse<GetAllScheduleProfileByTenantResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        public async Task<IActionResult> GetAllScheduleProfilesByTenantAsync(
            [FromQuery] string tenantCode,
            CancellationToken cancellationToken = default)
        {
            var scheduleProfileService = await _scheduleProfileServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            // When discovery returns null, the list action answers with the unavailability
            // response tagged with its own name.
            if (scheduleProfileService == null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IScheduleProfileService)),
                    nameof(GetAllScheduleProfilesByTenantAsync));

            // Same null fallback as the get-by-id action: a missing query tenant code is replaced
            // by the one in the request data.
            var request = new GetAllScheduleProfileByTenantRequest
            {
                TenantCode = tenantCode ?? _requestData.TenantCode
            };

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var result = await scheduleProfileService.GetAllScheduleProfilesByTenantAsync(request, callContext)
                .ConfigureAwait(false);

            if (result.Error != null)
                return FormatResponse(result.Error);

            return FormatResponse(result, nameof(GetAllScheduleProfilesByTenantAsync));
        }

        /// <summary>
        /// Atualiza um perfil de agenda existente.
        /// </summary>
        /// <param name="id">ID do perfil de agenda</param>
        /// <param name="request">Dados da requisição</param>
        /// <param name="cancellationToken">Token de cancelamento da requisição</param>
        /// <returns>Perfil de agenda atualizado</returns>
        [HttpPut("{id}")]
        [ProducesResponseType(typeof(GenericResponse<UpdateScheduleProfileResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(GenericResponse<UpdateScheduleProfileResponse>), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(GenericResponse<UpdateScheduleProfileResponse>), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        public async Task<IActionResult> UpdateScheduleProfileAsync(
            [FromRoute] string id,
            [FromBody] UpdateScheduleProfileRequest request,
            CancellationToken cancellationToken = default)
        {

            var scheduleProfileService = await _scheduleProfileServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (scheduleProfileService == null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IScheduleProfileService)),
                    nameof(UpdateScheduleProfileAsync));

            // The route id always overwrites any Id the body carried, so the URL decides which
            // profile is updated.
            request.Id = id;
            // Unlike the Id, the body's tenant code is kept when supplied, and only a null value
            // is filled from the request data. For example, a body TenantCode of A stays A, while
            // an omitted one becomes _requestData.TenantCode.
            request.TenantCode ??= _requestData.TenantCode;
            // Both fields are set before the context is built and the service is called, so the
            // service receives the completed request.
            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var result = await scheduleProfileService.UpdateScheduleProfileAsync(request, callContext)
                .ConfigureAwait(false);

            if (result.Error != null)
                return FormatResponse(result.Error);

            return FormatResponse(result, nameof(UpdateScheduleProfileAsync));
        }

        /// <summary>
        /// Deleta um perfil de agenda.
        /// </summary>
        /// <param name="id">ID do perfil de agenda a ser deletado</param>
        /// <param name="tenantCode">Código do tenant</param>
        /// <param name="cancellationToken">Token de cancelamento da requisição</param>
        /// <returns>Sem conteúdo (200) se deletado com sucesso</returns>
        [HttpDelete("{id}")]
        [ProducesResponseType(typeof(GenericResponse<DeleteScheduleProfileResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(GenericResponse<DeleteScheduleProfileResponse>), StatusCodes.Status404NotFound)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        public async Task<IActionResult> DeleteScheduleProfileAsync(
            [FromRoute] string id,
            [FromQuery] string tenantCode,
            CancellationToken cancellationToken = default)
        {

            // Delete follows the same order as the other actions: discovery, request construction
            // with tenant fallback, context, call and error check.
            var scheduleProfileService = await _scheduleProfileServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (scheduleProfileService == null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IScheduleProfileService)),
                    nameof(DeleteScheduleProfileAsync));

            // The Id comes from the route and the tenant code from the query, falling back to the
            // request data when the query value is null.
            var request = new DeleteScheduleProfileRequest
            {
                Id = id,
                TenantCode = tenantCode ?? _requestData.TenantCode
            };

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var result = await scheduleProfileService.DeleteScheduleProfileAsync(request, callContext)
                .ConfigureAwait(false);

            // A non-null Error is formatted on its own; otherwise the response is built from the
            // whole result below.
            if (result.Error != null)
                return FormatResponse(result.Error);

            return FormatResponse(result, nameof(DeleteScheduleProfileAsync));
        }
    }
}
