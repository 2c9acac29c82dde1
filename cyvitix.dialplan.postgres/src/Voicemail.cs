/*
 * Entity row holding a voicemail box's settings: greeting audio or text, storage location, email
 * notification details, mailbox extension and PIN, and recording and transcription switches.
 */
namespace CYVITIX.DialplanPostgres;

using CYVITIX.DialplanPostgres.BaseEntities;

/// <summary>
/// Voicemail configuration
/// </summary>
public class Voicemail : Entity
{
    public string Name { get; set; }
    public string GreetingAudioPath { get; set; }
    public string GreetingText { get; set; }
    public string StoragePath { get; set; }
    public string EmailNotificationAddresses { get; set; }
    public string EmailTemplateId { get; set; }
    public string MailboxExtension { get; set; }
    public string VoicemailPin { get; set; }
    /// <summary>
    /// Recording and transcription both start switched on for new instances.
    /// </summary>
    public bool RecordingEnabled { get; set; } = true;
    public bool TranscriptionEnabled { get; set; } = true;
}
