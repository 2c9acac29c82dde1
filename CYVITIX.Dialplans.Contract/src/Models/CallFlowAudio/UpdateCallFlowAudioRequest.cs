/*
 * Carries a call-flow audio update over gRPC, with Id at field 1 picking the record and every
 * other field nullable, so a caller may send any subset. An uploaded file travels as raw bytes in
 * FileData, with its name in FileName. PriorityOrder is an int? here, whereas the create request
 * uses an int that defaults to 10.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallFlowAudio
{
    [DataContract]
    public class UpdateCallFlowAudioRequest
    {
        /// <summary>
        /// Id is the only non-nullable field and defaults to an empty string when it is not set.
        /// </summary>
        [DataMember(Order = 1)]
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// TenantCode
        /// </summary>
        [DataMember(Order = 2)]
        public string? TenantCode { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [DataMember(Order = 3)]
        public string? Name { get; set; }

        /// <summary>
        /// PriorityOrder
        /// </summary>
        [DataMember(Order = 4)]
        public int? PriorityOrder { get; set; }

        /// <summary>
        /// TextToSpeech
        /// </summary>
        [DataMember(Order = 5)]
        public string? TextToSpeech { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember(Order = 6)]
        public string? Description { get; set; }

        /// <summary>
        /// File Data
        /// </summary>
        [DataMember(Order = 7)]
        public byte[]? FileData { get; set; }

        /// <summary>
        /// File name
        /// </summary>
        [DataMember(Order = 8)]
        public string? FileName { get; set; }
    }
}
