/*
 * gRPC request for one call-flow audio by Id, with the same two fields and field orders as the
 * delete request.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallFlowAudio
{
    [DataContract]
    public class GetCallFlowAudioRequest
    {
        /// <summary>
        /// Id
        /// </summary>
        [DataMember(Order = 1)]
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// Tenant code
        /// </summary>
        [DataMember(Order = 2)]
        public string? TenantCode { get; set; }
    }
}
