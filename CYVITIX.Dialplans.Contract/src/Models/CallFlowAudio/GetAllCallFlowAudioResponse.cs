using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;

namespace CYVITIX.Dialplans.Contract.Models.CallFlowAudio
{
    /// <summary>
    /// Error is sent over gRPC but left out of JSON output. CallFlowAudios starts empty, never
    /// null, and the Order values are wire field numbers.
    /// </summary>
    [DataContract]
    public class GetAllCallFlowAudioResponse
    {
        /// <summary>
        /// Grpc error
        /// </summary>
        [JsonIgnore]
        [DataMember(Order = 1)]
        public GrpcError? Error { get; set; }

        /// <summary>
        /// A collection of CallFlowAudio
        /// </summary>
        [DataMember(Order = 2)]
        public List<CallFlowAudioResponse> CallFlowAudios { get; set; } = [];

        /// <summary>
        /// Total record about CallFlowAudios
        /// </summary>
        [DataMember(Order = 3)]
        public int TotalCount { get; set; }
    }
}
