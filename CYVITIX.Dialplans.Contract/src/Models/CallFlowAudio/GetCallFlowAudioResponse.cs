/*
 * Wraps a single call-flow audio for the get call. The property starts as a new empty instance
 * rather than null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallFlowAudio
{
    [DataContract]
    public class GetCallFlowAudioResponse
    {
        /// <summary>
        /// CallFlowAudio
        /// </summary>
        [DataMember(Order = 1)]
        public CallFlowAudioResponse CallFlowAudio { get; set; } = new CallFlowAudioResponse();
    }
}
