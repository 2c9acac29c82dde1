/*
 * Declares the code-first gRPC contract for call queue create, read, tenant-wide list, update and
 * delete. Each operation returns its result wrapped in DialplanGenericResponse, and callers may
 * omit the CallContext.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using ProtoBuf.Grpc;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.CallQueue;
using CallQueueResponse = CYVITIX.Dialplans.Contract.Models.CallQueue.CallQueueResponse;

namespace CYVITIX.Dialplans.Contract.Services;

[ServiceContract]
public interface ICallQueueService
{
    [OperationContract]
    Task<DialplanGenericResponse<CallQueueResponse>> CreateCallQueueAsync(CallQueueData request, CallContext context = default);

    [OperationContract]
    Task<DialplanGenericResponse<GetCallQueueResponse>> GetCallQueueByIdAsync(GetCallQueueRequest request, CallContext context = default);

    [OperationContract]
    Task<DialplanGenericResponse<GetAllCallQueueByTenantResponse>> GetAllCallQueuesByTenantAsync(GetAllCallQueueByTenantRequest request, CallContext context = default);

    [OperationContract]
    Task<DialplanGenericResponse<UpdateCallQueueResponse>> UpdateCallQueueAsync(UpdateCallQueueRequest request, CallContext context = default);

    [OperationContract]
    Task<DialplanGenericResponse<DeleteCallQueueResponse>> DeleteCallQueueAsync(DeleteCallQueueRequest request, CallContext context = default);
}
