/*
 * Schedule profile shapes for team dialplans: a named profile with a timezone, weekly business
 * hours and holidays. The JSON names use snake case and differ from some property names, and each
 * field has a fixed data-contract order.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.TeamDialplan;

[DataContract]
public class ScheduleProfileData
{
    /// <summary>
    /// Only Id is declared nullable, but the other properties have no initializers, so they can
    /// also be null after deserialization.
    /// </summary>
    [DataMember(Order = 1)]
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    [DataMember(Order = 2)]
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [DataMember(Order = 3)]
    [JsonPropertyName("timezone")]
    public string Timezone { get; set; }

    /// <summary>
    /// Null, not empty, when the input has no business_hours entry.
    /// </summary>
    [DataMember(Order = 4)]
    [JsonPropertyName("business_hours")]
    public List<BusinessHoursData> BusinessHours { get; set; }

    [DataMember(Order = 5)]
    [JsonPropertyName("holidays")]
    public List<HolidayData> Holidays { get; set; }

    [DataMember(Order = 6)]
    [JsonPropertyName("tenant_code")]
    public string TenantCode { get; set; }
}

[DataContract]
public class BusinessHoursData
{
    [DataMember(Order = 1)]
    [JsonPropertyName("start")]
    public string StartTime { get; set; }

    [DataMember(Order = 2)]
    [JsonPropertyName("end")]
    public string EndTime { get; set; }

    /// <summary>
    /// Nullable, so a missing value stays distinct from false.
    /// </summary>
    [DataMember(Order = 3)]
    [JsonPropertyName("enabled")]
    public bool? Enabled { get; set; }

    /// <summary>
    /// Read and written under the JSON name "day_index", not the property name.
    /// </summary>
    [DataMember(Order = 4)]
    [JsonPropertyName("day_index")]
    public int? DayOfWeekStart { get; set; }

    [DataMember(Order = 5)]
    [JsonPropertyName("week_day")]
    public string WeekDay { get; set; }
}

[DataContract]
public class HolidayData
{
    /// <summary>
    /// Kept as a string, and no date format is parsed or checked here.
    /// </summary>
    [DataMember(Order = 1)]
    [JsonPropertyName("date")]
    public string Date { get; set; }

    [DataMember(Order = 2)]
    [JsonPropertyName("name")]
    public string Name { get; set; }

    [DataMember(Order = 3)]
    [JsonPropertyName("is_active")]
    public bool? IsActive { get; set; }
}
