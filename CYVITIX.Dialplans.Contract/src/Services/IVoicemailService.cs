/*
 * Declares the gRPC voicemail contract that the voicemail controller resolves through discovery
 * and calls. Its five operations match that controller's actions one to one, and the controller
 * checks the Error of each returned DialplanGenericResponse before formatting the result.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using ProtoBuf.Grpc;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.Voicemail;

namespace CYVITIX.Dialplans.Contract.Services;
#region snippet_IVoicemailService

[ServiceContract]
public interface IVoicemailService
{
    [OperationContract]
    Task<DialplanGenericResponse<VoicemailResponse>> CreateVoicemailAsync(VoicemailData request, CallContext context = default);
    
    [OperationContract]
    Task<DialplanGenericResponse<GetVoicemailResponse>> GetVoicemailByIdAsync(GetVoicemailRequest request, CallContext context = default);

    [OperationContract]
    Task<DialplanGenericResponse<GetAllVoicemailByTenantResponse>> GetAllVoicemailsByTenantAsync(GetAllVoicemailByTenantRequest request, CallContext context = default);

    /// <summary>
    /// The request arrives with its Id taken from the route and its tenant code filled by the
    /// controller before this is called.
    /// </summary>
    [OperationContract]
    Task<DialplanGenericResponse<UpdateVoicemailResponse>> UpdateVoicemailAsync(UpdateVoicemailRequest request, CallContext context = default);

    [OperationContract]
    Task<DialplanGenericResponse<DeleteVoicemailResponse>> DeleteVoicemailAsync(DeleteVoicemailRequest request, CallContext context = default);

}
#endregion
