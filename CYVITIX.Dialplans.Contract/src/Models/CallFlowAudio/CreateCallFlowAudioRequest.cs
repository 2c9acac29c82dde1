using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace CYVITIX.Dialplans.Contract.Models.CallFlowAudio
{
    /// <summary>
    /// This has no DataContract, so it is only bound from the HTTP form. The file is read from the
    /// "audioFile" form field. PriorityOrder is 10 when the form omits it.
    /// </summary>
    public class CreateCallFlowAudioRequest
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Audio type
        /// </summary>
        public string AudioType { get; set; } = string.Empty;

        /// <summary>
        /// Audio file
        /// </summary>
        [FromForm(Name = "audioFile")]
        public IFormFile? AudioFile { get; set; }

        /// <summary>
        /// Text to speech
        /// </summary>
        public string? TextToSpeech { get; set; }

        /// <summary>
        /// Priority order
        /// </summary>
        public int PriorityOrder { get; set; } = 10;

        /// <summary>
        /// Description
        /// </summary>
        public string? Description { get; set; }

        /// <summary>
        /// Tenant code
        /// </summary>
        public string TenantCode { get; set; } = string.Empty;
    }
}
