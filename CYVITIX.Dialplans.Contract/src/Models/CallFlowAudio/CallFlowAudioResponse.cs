/*
 * Carries one call flow audio record back to the caller. It inherits from GrpcResponse and
 * overrides its Error member so the error travels as the first data member.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Dialplans.Contract.Models.CallFlowAudio
{
    [DataContract]
    public class CallFlowAudioResponse : GrpcResponse
    {
        /// <summary>
        /// JsonIgnore keeps Error out of System.Text.Json output, but the DataContract serializer
        /// still writes it at Order 1.
        /// </summary>
        [DataMember(Order = 1)]
        [JsonIgnore]
        public override GrpcError Error { get; set; }

        [DataMember(Order = 2)]
        public string Id { get; set; } = string.Empty;

        [DataMember(Order = 3)]
        public string TenantCode { get; set; } = string.Empty;

        [DataMember(Order = 4)]
        public string Name { get; set; } = string.Empty;

        [DataMember(Order = 5)]
        public string AudioType { get; set; } = string.Empty;

        /// <summary>
        /// There is no default, so an unset priority reads as 0, unlike the 10 that
        /// CallFlowAudioData starts with.
        /// </summary>
        [DataMember(Order = 6)]
        public int PriorityOrder { get; set; }

        [DataMember(Order = 7)]
        public string? AudioFilePath { get; set; }

        [DataMember(Order = 8)]
        public string? TextToSpeech { get; set; }

        [DataMember(Order = 9)]
        public string? Description { get; set; }

        [DataMember(Order = 10)]
        public DateTime? CreatedDate { get; set; }
    }
}
