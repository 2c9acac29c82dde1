using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models;
using ProtoBuf.Grpc;

namespace CYVITIX.Dialplan.Services;

/// <summary>
/// What the dialplan services share: the tenant of a call and the error answers.
/// </summary>
internal static class ServiceResults
{
    /// <summary>
    /// The request's tenant code where it has one, else the one the call carries.
    /// </summary>
    public static string TenantCode(string requestTenantCode, CallContext context)
    {
        return string.IsNullOrEmpty(requestTenantCode) ? context.RequestHeaders?.GetValue(ApiController.TenantHeader) : requestTenantCode;
    }

    /// <summary>
    /// Reads a member name of the enum, in any case; numbers and unknown names give false.
    /// </summary>
    public static bool TryParseName<TEnum>(string name, out TEnum value) where TEnum : struct, Enum
    {
        value = default;
        return Enum.GetNames<TEnum>().Any(member => member.Equals(name, StringComparison.OrdinalIgnoreCase)) && Enum.TryParse(name, true, out value);
    }

    public static DialplanGenericResponse<T> NotFound<T>(string entityName, string id)
    {
        return new(new GrpcError { Status = StatusCodes.Status404NotFound, Code = "NotFound", Message = $"{entityName} '{id}' not found" });
    }

    public static DialplanGenericResponse<T> BadRequest<T>(string message)
    {
        return new(new GrpcError { Status = StatusCodes.Status400BadRequest, Code = "BadRequest", Message = message });
    }
}
