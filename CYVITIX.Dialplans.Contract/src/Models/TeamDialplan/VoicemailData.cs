/*
 * Holds voicemail settings as sent within DDISetupRequest, with an optional Id and greeting fields
 * for both an audio path and text.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.TeamDialplan
{
    [DataContract]
    public class VoicemailData
    {
        [DataMember(Order = 1)]
        public string? Id { get; set; }
        [DataMember(Order = 2)]
        public string Name { get; set; }
        [DataMember(Order = 3)]
        public string GreetingAudioPath { get; set; }
        [DataMember(Order = 4)]
        public string GreetingText { get; set; }
        [DataMember(Order = 5)]
        public string StoragePath { get; set; }
        /// <summary>
        /// The two flags are nullable, so an unset value differs from false.
        /// </summary>
        [DataMember(Order = 6)]
        public bool? RecordingEnabled { get; set; }
        [DataMember(Order = 7)]
        public bool? TranscriptionEnabled { get; set; }
        /// <summary>
        /// The addresses arrive as one string; this type does not set how several are separated.
        /// </summary>
        [DataMember(Order = 8)]
        public string EmailNotificationAddresses { get; set; }
        [DataMember(Order = 9)]
        public string TenantCode { get; set; }
        [DataMember(Order = 10)]
        public string MailboxExtension { get; set; }
        [DataMember(Order = 11)]
        public string VoicemailPin { get; set; }
    }
}
