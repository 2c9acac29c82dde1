using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallFlowAudio
{
    /// <summary>
    /// Call flow audio data, given either as uploaded file data, as an existing audio file path or as text to speech.
    /// </summary>
    [DataContract]
    public class CallFlowAudioData
    {
        /// <summary>
        /// Null when the audio is to be created inline.
        /// </summary>
        [DataMember(Order = 1)]
        public string? Id { get; set; }

        [DataMember(Order = 2)]
        public string Name { get; set; } = string.Empty;

        [DataMember(Order = 3)]
        public string AudioType { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to 10 when the caller leaves it unset.
        /// </summary>
        [DataMember(Order = 4)]
        public int PriorityOrder { get; set; } = 10;

        [DataMember(Order = 5)]
        public string AudioFilePath { get; set; }

        [DataMember(Order = 6)]
        public string TextToSpeech { get; set; }

        [DataMember(Order = 7)]
        public string Description { get; set; }

        [DataMember(Order = 8)]
        public string TenantCode { get; set; } = string.Empty;

        /// <summary>
        /// Raw upload bytes; FileName goes with them, while AudioFilePath or TextToSpeech are used
        /// instead.
        /// </summary>
        [DataMember(Order = 9)]
        public byte[]? FileData { get; set; }

        [DataMember(Order = 10)]
        public string? FileName { get; set; }
    }
}
