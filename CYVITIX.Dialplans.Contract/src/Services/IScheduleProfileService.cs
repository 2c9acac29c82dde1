/*
 * Declares the code-first gRPC contract for schedule profile create, read, tenant-wide list,
 * update and delete. Each operation returns a DialplanGenericResponse wrapping its own result
 * type, and the CallContext defaults when omitted.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using ProtoBuf.Grpc;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.ScheduleProfile;

namespace CYVITIX.Dialplans.Contract.Services;

[ServiceContract]
public interface IScheduleProfileService
{
    [OperationContract]
    Task<DialplanGenericResponse<ScheduleProfileResponse>> CreateScheduleProfileAsync(ScheduleProfileData request, CallContext context = default);

    [OperationContract]
    Task<DialplanGenericResponse<GetScheduleProfileResponse>> GetScheduleProfileByIdAsync(GetScheduleProfileRequest request, CallContext context = default);

    /// <summary>
    /// The list is scoped by the tenant carried in the request, following the same by-tenant
    /// pattern as the call queue and voicemail lists.
    /// </summary>
    [OperationContract]
    Task<DialplanGenericResponse<GetAllScheduleProfileByTenantResponse>> GetAllScheduleProfilesByTenantAsync(GetAllScheduleProfileByTenantRequest request, CallContext context = default);

    [OperationContract]
    Task<DialplanGenericResponse<UpdateScheduleProfileResponse>> UpdateScheduleProfileAsync(UpdateScheduleProfileRequest request, CallContext context = default);

    [OperationContract]
    Task<DialplanGenericResponse<DeleteScheduleProfileResponse>> DeleteScheduleProfileAsync(DeleteScheduleProfileRequest request, CallContext context = default);

}
