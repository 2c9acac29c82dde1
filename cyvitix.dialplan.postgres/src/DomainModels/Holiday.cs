/*
 * A plain value object, not an Entity, holding dates and times as unparsed strings, a name and a
 * nullable active flag; ScheduleProfileConfig stores lists of these as jsonb.
 */
using System.ComponentModel.DataAnnotations;

namespace CYVITIX.DialplanPostgres.DomainModels
{
    public class Holiday
    {
        public string? DateStart { get; set; }
        public string? DateEnd { get; set; }
        public string? TimeStart { get; set; }
        public string? TimeEnd { get; set; }
        public string? HolidayName { get; set; }
        public bool? IsActive { get; set; }
    }
}
