// Stand-in for the maker's base framework (CYVITIX.Service.Base, not served): the REST base
// controller, the signed-in user's request data and the discovery clients. Own code, written from
// its callers.
using System.Security.Claims;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using Grpc.Core;
using Grpc.Net.Client;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using ProtoBuf.Grpc;
using ProtoBuf.Grpc.Client;

namespace CYVITIX.Service.Base.Controllers
{
    /// <summary>
    /// Base of the REST controllers: the route, the answer formats and the gRPC call context.
    /// </summary>
    [Route("api/[controller]")]
    public abstract class ApiController(ILogger logger) : ControllerBase
    {
        /// <summary>
        /// The request header that carries the tenant code to the gRPC service.
        /// </summary>
        public const string TenantHeader = "tenant-code";

        /// <summary>
        /// 503 for a service that is not available, else 200 with the response as JSON.
        /// </summary>
        protected IActionResult FormatResponse(object response, string actionName)
        {
            int status = response is ServiceNotAvaliableResponse ? StatusCodes.Status503ServiceUnavailable : StatusCodes.Status200OK;
            logger.LogInformation("{Action} answered {Status}", actionName, status);
            return StatusCode(status, response);
        }

        /// <summary>
        /// The error's own status, with the error as body.
        /// </summary>
        protected IActionResult FormatResponse(GrpcError error)
        {
            return StatusCode(error.Status, error);
        }

        protected IActionResult FormatResponse(ApiError error)
        {
            return BadRequest(error);
        }

        /// <summary>
        /// A call context that carries the signed-in tenant to the service.
        /// </summary>
        protected CallContext ConfigureCallContext(IRequestData requestData, CancellationToken cancellationToken)
        {
            var headers = new Metadata();
            if (!string.IsNullOrEmpty(requestData.TenantCode))
                headers.Add(TenantHeader, requestData.TenantCode);

            return new CallContext(new CallOptions(headers, cancellationToken: cancellationToken));
        }
    }
}

namespace CYVITIX.Service.Base.Services.Context
{
    /// <summary>
    /// Data of the signed-in user.
    /// </summary>
    public interface IRequestData
    {
        string TenantCode { get; }
    }

    /// <summary>
    /// Reads the request data from the token's claims.
    /// </summary>
    public class RequestData(IHttpContextAccessor accessor) : IRequestData
    {
        public const string TenantClaim = "tenant_code";

        public string TenantCode => accessor.HttpContext?.User.FindFirstValue(TenantClaim);
    }
}

namespace CYVITIX.Service.Base.Services.Discovery
{
    public interface IDiscoverableService<T> where T : class
    {
        string ServiceName { get; }

        Task<T> GetServiceAsync(CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Finds a service by the address that settings give for its name (Discovery:{name}) and
    /// answers a code-first gRPC client for it; no address gives null.
    /// </summary>
    public abstract class DiscoverableService<T>(IServiceProvider services, IConfiguration configuration) : IDiscoverableService<T> where T : class
    {
        private GrpcChannel _channel;

        public abstract string ServiceName { get; }

        public virtual Task<T> GetServiceAsync(CancellationToken cancellationToken = default)
        {
            return GetServiceAsync(ServiceName, cancellationToken);
        }

        public Task<T> GetServiceAsync(string serviceName, CancellationToken cancellationToken = default)
        {
            string address = configuration[$"Discovery:{serviceName}"];
            if (string.IsNullOrEmpty(address))
                return Task.FromResult<T>(null);

            _channel ??= GrpcChannel.ForAddress(address, new GrpcChannelOptions { LoggerFactory = services.GetService<ILoggerFactory>() });

            return Task.FromResult(_channel.CreateGrpcService<T>());
        }
    }
}
