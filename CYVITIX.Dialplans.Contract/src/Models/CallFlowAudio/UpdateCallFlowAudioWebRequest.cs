/*
 * Form-bound shape for updating call-flow audio over HTTP, with the same optional fields as the
 * gRPC update but the file given as IFormFile.
 */
using Microsoft.AspNetCore.Http;

namespace CYVITIX.Dialplans.Contract.Models.CallFlowAudio
{
    public class UpdateCallFlowAudioWebRequest
    {
        public string? Name { get; set; }

        public int? PriorityOrder { get; set; }

        public IFormFile? AudioFile { get; set; }

        public string? TextToSpeech { get; set; }

        public string? Description { get; set; }
    }
}
