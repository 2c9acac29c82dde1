/*
 * Declares a code-first gRPC contract for adding, removing and reading blocked numbers. All three
 * operations return the same wrapped BlockedNumberResponse, and the CallContext parameter defaults
 * when callers omit it.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using ProtoBuf.Grpc;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.BlockedNumber;

namespace CYVITIX.Dialplans.Contract.Services;

[ServiceContract]
public interface IBlockedNumberService
{
    [OperationContract]
    Task<DialplanGenericResponse<BlockedNumberResponse>> AddBlockedNumbersAsync(AddBlockedNumbersRequest    request, CallContext context = default);
    
    [OperationContract]
    Task<DialplanGenericResponse<BlockedNumberResponse>> RemoveBlockedNumbersAsync(RemoveBlockedNumbersRequest  request, CallContext context = default);
    
    /// <summary>
    /// Reading uses the same response type as the add and remove operations, so callers handle the
    /// result of all three the same way.
    /// </summary>
    [OperationContract]
    Task<DialplanGenericResponse<BlockedNumberResponse>> GetBlockedNumbersAsync(GetBlockedNumbersRequest request, CallContext context = default);

}
