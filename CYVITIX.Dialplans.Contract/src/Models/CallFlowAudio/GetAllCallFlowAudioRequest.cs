/*
 * gRPC request listing a tenant's call-flow audio. AudioType is nullable, so a caller may send
 * only a tenant code, and the DataMember orders fix the wire numbers.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallFlowAudio
{
    [DataContract]
    public class GetAllCallFlowAudioRequest
    {
        /// <summary>
        /// Tenant code
        /// </summary>
        [DataMember(Order = 1)]
        public string TenantCode { get; set; } = string.Empty;

        /// <summary>
        /// Audio type
        /// </summary>
        [DataMember(Order = 2)]
        public string? AudioType { get; set; }
    }
}
