/*
 * Entity row for one call-flow audio item, holding a file path and text-to-speech text alongside
 * its audio type, description and ordering.
 */
namespace CYVITIX.DialplanPostgres;

using CYVITIX.DialplanPostgres.BaseEntities;
using CYVITIX.DialplanPostgres.Enums;

/// <summary>
/// A table to store audio recordings
/// </summary>
public class CallFlowAudio : Entity
{
    public string Name { get; set; }
    /// <summary>
    /// New instances start at 10 unless a value is set.
    /// </summary>
    public int PriorityOrder { get; set; } = 10;
    public CallFlowAudioType AudioType { get; set; }
    public string AudioFilePath { get; set; }
    public string TextToSpeech { get; set; }
    public string Description { get; set; }
}
