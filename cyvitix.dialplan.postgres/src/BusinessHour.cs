namespace CYVITIX.DialplanPostgres;

using System;

/// <summary>
/// Table to hold a configurable business hours for routing.
/// </summary>
public class BusinessHour
{
    /// <summary>
    /// Every field is nullable, so any of them may be missing when hours are evaluated.
    /// </summary>
    public TimeSpan? TimeStart { get; set; }
    public TimeSpan? TimeEnd { get; set; }
    public int? DayOfWeekStart { get; set; }
    public int? DayOfWeekEnd { get; set; }
    public string WeekDay { get; set; }
    public bool? Enabled { get; set; }
}
