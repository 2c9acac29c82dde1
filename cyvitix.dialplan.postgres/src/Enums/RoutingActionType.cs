/*
 * Routing action kinds with implicit values counting from zero, so CheckDiversion is 0 and NoOp
 * 11.
 */
namespace CYVITIX.DialplanPostgres.Enums;

public enum RoutingActionType
{
    CheckDiversion,
    IsNumberBlocked,
    CheckHoliday,
    CheckSchedule,
    ExecuteIVR,
    PlayAudioSequence,
    GotoDest,
    Dial,
    SendToVoicemail,
    ProcessQueue,
    Hangup,
    NoOp
}
