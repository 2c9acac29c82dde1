using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallFlowAudio
{
    /// <summary>
    /// Success starts false, so a response that never sets it reads as a failure.
    /// </summary>
    [DataContract]
    public class DeleteCallFlowAudioResponse
    {
        /// <summary>
        /// Delete callflow audio boolean
        /// </summary>
        [DataMember(Order = 1)]
        public bool Success { get; set; } = false;

        /// <summary>
        /// Success or error message
        /// </summary>
        [DataMember(Order = 2)]
        public string? Message { get; set; }
    }
}
