namespace CYVITIX.DialplanPostgres;

using CYVITIX.DialplanPostgres.BaseEntities;

/// <summary>
/// FS Call Queue Available in Database
/// </summary>
public class CallQueue : Entity
{
    public string Name { get; set; }

    /// <summary>
    /// These defaults apply to new instances only; RingStrategy is required and limited to 50
    /// characters in the mapping, so it must never be null when saved.
    /// </summary>
    public string RingStrategy { get; set; } = "ringall";
    /// <summary>
    /// Both limits default to 300 seconds and 10 callers when the caller does not set them.
    /// </summary>
    public int MaxWaitTimeSeconds { get; set; } = 300;
    public int MaxQueueSize { get; set; } = 10;

    public string MusicOnHoldClass { get; set; } = "default";

    // --- Entry Announcement (ACD system) ---
    public string EntryAnnouncementAudioPath { get; set; }
    public string EntryAnnouncementText { get; set; }

    // --- Periodic Caller Announcement (Wait time) ---
    public string PeriodicCallerAnnouncementFilePath { get; set; }
    public string PeriodicCallerAnnouncementText { get; set; }
    /// <summary>
    /// Null means no frequency is set; the value is read as seconds, so every two minutes is stored
    /// as 120.
    /// </summary>
    public int? PeriodicCallerAnnouncementFrequencySeconds { get; set; } // Frequency it plays, E.g. every 2 minutes

    // --- Connecting Caller Announcement (Pre-agent connect) ---
    public string ConnectingCallerAnnouncementFilePath { get; set; }
    public string ConnectingCallerAnnouncementText { get; set; }

}
