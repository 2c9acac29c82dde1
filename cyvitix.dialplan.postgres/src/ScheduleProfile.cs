namespace CYVITIX.DialplanPostgres;

using System.Collections.Generic;
using CYVITIX.DialplanPostgres.BaseEntities;
using CYVITIX.DialplanPostgres.DomainModels;

/// <summary>
/// Represent a schedule profile which can be utilised for routing decisions.
/// </summary>
public class ScheduleProfile : Entity
{
    /// <summary>
    /// Name of the schedule profile
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// E.g. UTC, GMT name.
    /// </summary>
    public string Timezone { get; set; }

    /// <summary>
    /// List of business hours which describes times when business is operational e.g. open between 9am to 10pm and 
    /// 1pm to 4pm.
    /// </summary>
    public List<BusinessHour> BusinessHours { get; set; }

    /// <summary>
    /// A set of Holidays for this schedule profile.
    /// </summary>
    public List<Holiday> Holidays { get; set; }
}
