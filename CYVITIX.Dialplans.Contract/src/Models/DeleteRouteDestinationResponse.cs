/*
 * Carries only the error of a delete-route-destination call; the error is serialized as data
 * member 1 but ignored by System.Text.Json.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Dialplans.Contract.Models;

[DataContract]
public class DeleteRouteDestinationResponse : GrpcResponse
{
    [DataMember(Order = 1)]
    [JsonIgnore]
    public override GrpcError Error { get; set; }
}
