/*
 * Declares one gRPC contract that groups route destination create, list by tenant, read, update
 * and delete with two setup operations, one for teams and one for DDI. The route destination
 * requests come from several model namespaces, while every result is wrapped in
 * DialplanGenericResponse.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using ProtoBuf.Grpc;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.DDIDialplan;
using CYVITIX.Dialplans.Contract.Models.RouteDstination;
using CYVITIX.Dialplans.Contract.Models.TeamDialplan;

namespace CYVITIX.Dialplans.Contract.Services;

[ServiceContract]
public interface IDialplanService
{
    /// Route destinations
    [OperationContract]
    Task<DialplanGenericResponse<RouteDestinationResponse>> CreateRouteDestinationAsync(RouteDestinationRequest request, CallContext context = default);
    [OperationContract]
    Task<DialplanGenericResponse<GetAllRouteDestinationByTenantResponse>> GetRouteDestinationsByTenantAsync(GetAllRouteDestinationByTenantRequest request, CallContext context = default);
    [OperationContract]
    Task<DialplanGenericResponse<GetRouteDestinationResponse>> GetRouteDestinationByIdAsync(GetRouteDestinationRequest request,  CallContext context = default);
    [OperationContract]
    Task<DialplanGenericResponse<UpdateRouteDestinationResponse>> UpdateRouteDestinationAsync(UpdateRouteDestinationRequest request, CallContext context = default);
    /// <summary>
    /// The delete response is named through Models explicitly, which binds it to the type in the
    /// root Models namespace rather than any type of the same name in the other imported
    /// namespaces.
    /// </summary>
    [OperationContract]
    Task<DialplanGenericResponse<Models.DeleteRouteDestinationResponse>> DeleteRouteDestinationAsync(DeleteRouteDestinationRequest request, CallContext context = default);
    
    /// Teams
    [OperationContract]
    Task<DialplanGenericResponse<TeamSetupResponse>> SetupTeamAsync(TeamSetupRequest request, CallContext context = default);

    /// DDI
    [OperationContract]
    Task<DialplanGenericResponse<DDISetupResponse>> SetupDDIAsync(DDISetupRequest request, CallContext context = default);
}
