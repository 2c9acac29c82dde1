using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using CYVITIX.Dialplans.Contract.Models.RouteDstination;
using CYVITIX.Dialplans.Contract.Services;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;

namespace CYVITIX.Dialplans.Contract.Controllers
{
    /// <summary>
    /// Controller para gerenciamento de destinos de roteamento.
    /// Aceita JSON e converte para gRPC automaticamente.
    /// </summary>
    [Authorize]
    [ApiController]
    public class RouteDestinationController : ApiController
    {
        private readonly IDiscoverableService<IDialplanService> _dialplanServiceDiscovery;
        private readonly IRequestData _requestData;

        /// <summary>
        /// Construtor do RouteDestinationController.
        /// </summary>
        /// <param name="dialplanServiceDiscovery">Discovery para localizar o DialplanService.</param>
        /// <param name="logger">Logger para registrar eventos do controller.</param>
        public RouteDestinationController(
            IDiscoverableService<IDialplanService> dialplanServiceDiscovery,
            ILogger<RouteDestinationController> logger,
            IRequestData requestData)
            : base(logger)
        {
            _dialplanServiceDiscovery = dialplanServiceDiscovery;
            _requestData = requestData;
        }

        /// <summary>
        /// Cria um novo destino de roteamento (RouteDestination).
        /// Síncrono - executa imediatamente e retorna o resultado.
        /// </summary>
        /// <param name="tenantId">TenantId do tenant</param>
        /// <param name="request">Dados da requisição (TenantCode extraído do JWT)</param>
        /// <param name="cancellationToken">Token de cancelamento da requisição</param>
        /// <returns>RouteDestinationResponse ou erro</returns>
        [HttpPost]
        [ProducesResponseType(typeof(ObjectResponse<RouteDestinationResponse>), StatusCodes.Status201Created)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        public async Task<IActionResult> CreateRouteDestinationAsync(
            [FromRoute] string tenantId,
            [FromBody] RouteDestinationRequest request,
            CancellationToken cancellationToken = default)
        {

            var dialplanService = await _dialplanServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (dialplanService == null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IDialplanService)),
                    nameof(CreateRouteDestinationAsync));

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var result = await dialplanService.CreateRouteDestinationAsync(request, callContext)
                .ConfigureAwait(false);

            if (result.Error != null)
                return FormatResponse(result.Error);

            return FormatResponse(result, nameof(CreateRouteDestinationAsync));
        }

        /// <summary>
        /// Obtém todos os destinos de roteamento do tenant.
        /// </summary>
        /// <param name="tenantCode">Código do tenant</param>
        /// <param name="cancellationToken">Token de cancelamento da requisição</param>
        /// <returns>Lista de destinos de roteamento</returns>
        [HttpGet]
        [ProducesResponseType(typeof(ObjectResponse<GetAllRouteDestinationByTenantResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        public async Task<IActionResult> GetRouteDestinationsByTenantAsync(
            [FromRoute] string tenantCode,
            CancellationToken cancellationToken = default)
        {

            var dialplanService = await _dialplanServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (dialplanService == null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IDialplanService)),
                    nameof(GetRouteDestinationsByTenantAsync));

            var request = new GetAllRouteDestinationByTenantRequest
            {
                TenantCode = tenantCode
            };

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var result = await dialplanService.GetRouteDestinationsByTenantAsync(request, callContext)
                .ConfigureAwait(false);

            if (result.Error != null)
                return FormatResponse(result.Error);

            return FormatResponse(result, nameof(GetRouteDestinationsByTenantAsync));
        }

        /// <summary>
        /// Obtém um destino de roteamento por ID.
        /// </summary>
        /// <param name="tenantCode">Código do tenant</param>
        /// <param name="id">ID do destino de roteamento</param>
        /// <param name="cancellationToken">Token de cancelamento da requisição</param>
        /// <returns>Destino de roteamento ou null se não encontrado</returns>
        [HttpGet("{id}")]
        [ProducesResponseType(typeof(ObjectResponse<RouteDestinationResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        [ProducesResponseType(typeof(NotFoundResponse), StatusCodes.Status404NotFound)]
        public async Task<IActionResult> GetRouteDestinationByIdAsync(
            [FromRoute] string tenantCode,
            [FromRoute] string id,
            CancellationToken cancellationToken = default)
        {

            var dialplanService = await _dialplanServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (dialplanService == null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IDialplanService)),
                    nameof(GetRouteDestinationByIdAsync));

            var request = new GetRouteDestinationRequest
            {
                TenantCode = tenantCode,
                Id = id
            };

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var result = await dialplanService.GetRouteDestinationByIdAsync(request, callContext)
                .ConfigureAwait(false);

            if (result.Error != null)
                return FormatResponse(result.Error);

            return FormatResponse(result, nameof(GetRouteDestinationByIdAsync));
        }

        /// <summary>
        /// Atualiza um destino de roteamento existente.
        /// </summary>
        /// <param name="tenantId">TenantId do tenant</param>
        /// <param name="id">ID do destino de roteamento</param>
        /// <param name="request">Dados da requisição</param>
        /// <param name="cancellationToken">Token de cancelamento da requisição</param>
        /// <returns>Destino de roteamento atualizado</returns>
        [HttpPut("{id}")]
        [ProducesResponseType(typeof(ObjectResponse<RouteDestinationResponse>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        [ProducesResponseType(typeof(NotFoundResponse), StatusCodes.Status404NotFound)]
        public async Task<IActionResult> UpdateRouteDestinationAsync(
            [FromRoute] string tenantId,
            [FromRoute] string id,
            [FromBody] UpdateRouteDestinationRequest request,
            CancellationToken cancellationToken = default)
        {

            var dialplanService = await _dialplanServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (dialplanService == null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IDialplanService)),
                    nameof(UpdateRouteDestinationAsync));

            request.Id = id;
            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var result = await dialplanService.UpdateRouteDestinationAsync(request, callContext)
                .ConfigureAwait(false);

            if (result.Error != null)
                return FormatResponse(result.Error);

            return FormatResponse(result, nameof(UpdateRouteDestinationAsync));
        }

        /// <summary>
        /// Deleta um destino de roteamento.
        /// </summary>
        /// <param name="tenantCode">Código do tenant</param>
        /// <param name="id">ID do destino de roteamento a ser deletado</param>
        /// <param name="cancellationToken">Token de cancelamento da requisição</param>
        /// <returns>Sem conteúdo (204) se deletado com sucesso</returns>
        [HttpDelete("{id}")]
        [ProducesResponseType(typeof(GenericResponse<GrpcResponse>), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
        [ProducesResponseType(typeof(NotFoundResponse), StatusCodes.Status404NotFound)]
        public async Task<IActionResult> DeleteRouteDestinationAsync(
            [FromRoute] string tenantCode,
            [FromRoute] string id,
            CancellationToken cancellationToken = default)
        {

            var dialplanService = await _dialplanServiceDiscovery.GetServiceAsync(cancellationToken)
                .ConfigureAwait(false);

            if (dialplanService == null)
                return FormatResponse(new ServiceNotAvaliableResponse(nameof(IDialplanService)),
                    nameof(DeleteRouteDestinationAsync));

            var request = new DeleteRouteDestinationRequest
            {
                TenantCode = tenantCode,
                Id = id
            };

            var callContext = ConfigureCallContext(_requestData, cancellationToken);
            var result = await dialplanService.DeleteRouteDestinationAsync(request, callContext)
                .ConfigureAwait(false);

            if (result.Error != null)
                return FormatResponse(result.Error);

            return FormatResponse(result, nameof(DeleteRouteDestinationAsync));
        }
    }
}
