/*
 * Audio kinds numbered from Custom = 0; Greeting is 1, NoAnswer 11.
 */
namespace CYVITIX.DialplanPostgres.Enums;

public enum CallFlowAudioType
{
    Custom = 0,
    Greeting,
    Ooh,
    Holiday,
    Ivr,
    Unavailable,
    AllBusy,
    Chaining,
    Blocked,
    Timeout,
    Full,
    NoAnswer
}
