// Stand-in for the maker's base framework (CYVITIX.Service.Base, not served): the error and
// response models that the contract builds on. Own code, written from its callers.
using System.Runtime.Serialization;

namespace CYVITIX.Service.Base.Models
{
    /// <summary>
    /// What a service reports instead of data: an HTTP status, a short code and a message.
    /// </summary>
    [DataContract]
    public class GrpcError
    {
        [DataMember(Order = 1)]
        public int Status { get; set; }

        [DataMember(Order = 2)]
        public string Code { get; set; }

        [DataMember(Order = 3)]
        public string Message { get; set; }
    }

    /// <summary>
    /// An error found by the REST layer itself; answered as bad request.
    /// </summary>
    public class ApiError
    {
        public string Title { get; set; }
        public string ErrorCode { get; set; }
        public string Details { get; set; }
    }
}

namespace CYVITIX.Service.Base.Models.Discovery
{
    /// <summary>
    /// Identity of a discoverable service.
    /// </summary>
    public interface IServiceContract
    {
        string SecurityKey { get; }
        string ServiceName { get; }
        string ServiceUrl { get; }
        string GatewayUrl { get; }
        string ServiceVersion { get; }
    }
}

namespace CYVITIX.Service.Base.Models.Responses
{
    /// <summary>
    /// Base of every gRPC answer. Carries no contract attributes, so each message declares its
    /// own wire members.
    /// </summary>
    public abstract class GrpcResponse
    {
        public virtual GrpcError Error { get; set; }
    }

    public abstract class GrpcDataResponse<T> : GrpcResponse
    {
        public virtual T Data { get; set; }
    }

    public abstract class GrpcListResponse<T> : GrpcResponse
    {
        public virtual T[] Data { get; set; }
    }

    public class ObjectResponse<T> : GrpcDataResponse<T>
    {
    }

    public class NotFoundResponse : GrpcResponse
    {
    }

    /// <summary>
    /// Answered with 503 when discovery gives no address for a service.
    /// </summary>
    public class ServiceNotAvaliableResponse(string serviceName) : GrpcResponse
    {
        public string ServiceName { get; } = serviceName;

        public string Message => $"Service '{ServiceName}' is not available";
    }
}

namespace CYVITIX.Service.Base.Exceptions
{
    public class SchemaTablePropertyException(string message) : Exception(message);

    public class SchemaColumnPropertyException(string message) : Exception(message);
}
