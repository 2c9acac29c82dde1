/*
 * Declares the code-first gRPC contract for creating, reading one, listing, updating and deleting
 * call flow audio. Each operation takes its own request type and returns a DialplanGenericResponse
 * around an operation-specific result.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using ProtoBuf.Grpc;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.CallFlowAudio;
using CallFlowAudioResponse = CYVITIX.Dialplans.Contract.Models.CallFlowAudio.CallFlowAudioResponse;

namespace CYVITIX.Dialplans.Contract.Services;

[ServiceContract]
public interface ICallFlowAudioService
{
    [OperationContract]
    Task<DialplanGenericResponse<CallFlowAudioResponse>> CreateCallFlowAudioAsync(CallFlowAudioData request, CallContext context = default);

    [OperationContract]
    Task<DialplanGenericResponse<GetCallFlowAudioResponse>> GetCallFlowAudioByIdAsync(GetCallFlowAudioRequest request, CallContext context = default);

    /// <summary>
    /// Unlike the other list contracts here, this one's name and request type carry no by-tenant
    /// wording.
    /// </summary>
    [OperationContract]
    Task<DialplanGenericResponse<GetAllCallFlowAudioResponse>> GetAllCallFlowAudiosAsync(GetAllCallFlowAudioRequest request, CallContext context = default);

    [OperationContract]
    Task<DialplanGenericResponse<UpdateCallFlowAudioResponse>> UpdateCallFlowAudioAsync(UpdateCallFlowAudioRequest request, CallContext context = default);

    [OperationContract]
    Task<DialplanGenericResponse<DeleteCallFlowAudioResponse>> DeleteCallFlowAudioAsync(DeleteCallFlowAudioRequest request, CallContext context = default);
}
