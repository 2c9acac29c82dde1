/*
 * Tests schedule profiles, which carry nested lists of business hours and holidays. Weekdays and
 * Christmas are request bodies shared across the tests, and each test signs in as a new tenant.
 * The checks pin that times come back in the form they were sent. They also check that an invalid
 * time of day is refused on both create and update. Finally, an update replaces a list only when
 * that list is sent.
 */
using System.Net;
using System.Text.Json.Nodes;

namespace Dialplan.Tests;

[Collection(nameof(Host))]
public class ScheduleProfileTests(Host host)
{
    /// <summary>
    /// Times are sent as hour and minute strings, and the tests expect them back in exactly that
    /// form.
    /// </summary>
    private static readonly object Weekdays = new { startTime = "09:00", endTime = "17:00", enabled = true, dayOfWeekStart = 1, dayOfWeekEnd = 5 };
    private static readonly object Christmas = new { dateStart = "2026-12-25", dateEnd = "2026-12-26", holidayName = "Christmas", isActive = true };

    private static async Task<JsonNode> Create(HttpClient client, object profile) => (await client.Post("api/ScheduleProfile", profile))["data"];

    [Fact]
    public async Task Create_keeps_the_hours_and_holidays()
    {
        var client = host.Client(Database.NewTenant());
        var profile = await Create(client, new { name = "Office", timezone = "Europe/London", businessHours = new[] { Weekdays }, holidays = new[] { Christmas } });

        // Business hours come back in the order sent, so entry 0 holds the Weekdays values.
        var hours = profile["businessHours"][0];
        Assert.Equal(("09:00", "17:00", 1, 5, true), ((string)hours["startTime"], (string)hours["endTime"], (int)hours["dayOfWeekStart"], (int)hours["dayOfWeekEnd"], (bool)hours["enabled"]));
        Assert.Equal(("Christmas", "2026-12-25"), ((string)profile["holidays"][0]["holidayName"], (string)profile["holidays"][0]["dateStart"]));
    }

    [Fact]
    public async Task A_time_that_is_no_time_of_day_is_a_bad_request()
    {
        var client = host.Client(Database.NewTenant());
        // 25:00 is past the end of a day, so create refuses it with 400.
        await client.Post("api/ScheduleProfile", new { name = "Office", businessHours = new[] { new { startTime = "25:00", endTime = "17:00" } } }, HttpStatusCode.BadRequest);

        var profile = await Create(client, new { name = "Office" });
        // Update parses times just as create does, so 9pm is not an accepted form and answers 400.
        await client.Put($"api/ScheduleProfile/{profile["id"]}", new { businessHours = new[] { new { startTime = "09:00", endTime = "9pm" } } }, HttpStatusCode.BadRequest);
    }

    [Fact]
    public async Task Get_answers_the_stored_hours_and_holidays()
    {
        var client = host.Client(Database.NewTenant());
        var profile = await Create(client, new { name = "Office", businessHours = new[] { Weekdays }, holidays = new[] { Christmas } });

        var stored = (await client.Get($"api/ScheduleProfile/{profile["id"]}"))["data"]["scheduleProfile"];
        // Comparing serialised JSON checks that get answers the hours and holidays exactly as
        // create did, including the order of their members.
        Assert.Equal(profile["businessHours"].ToJsonString(), stored["businessHours"].ToJsonString());
        Assert.Equal(profile["holidays"].ToJsonString(), stored["holidays"].ToJsonString());
        await host.Client(Database.NewTenant()).Get($"api/ScheduleProfile/{profile["id"]}", HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task List_answers_the_tenants_profiles()
    {
        var client = host.Client(Database.NewTenant());
        await Create(client, new { name = "Office" });
        await Create(client, new { name = "Night" });

        // Only this tenant's two profiles are counted.
        Assert.Equal(2, (int)(await client.Get("api/ScheduleProfile"))["data"]["totalCount"]);
    }

    [Fact]
    public async Task Update_changes_the_members_given_and_replaces_a_list_given()
    {
        var client = host.Client(Database.NewTenant());
        var profile = await Create(client, new { name = "Office", timezone = "UTC", businessHours = new[] { Weekdays }, holidays = new[] { Christmas } });

        // The body sends timezone and businessHours but leaves out name and holidays.
        var updated = (await client.Put($"api/ScheduleProfile/{profile["id"]}", new
        {
            timezone = "Europe/Paris",
            businessHours = new[] { new { startTime = "08:30", endTime = "12:00", dayOfWeekStart = 6, dayOfWeekEnd = 6 } }
        }))["data"]["scheduleProfile"];

        Assert.Equal(("Office", "Europe/Paris"), ((string)updated["name"], (string)updated["timezone"]));
        // The one new entry replaces Weekdays outright rather than being merged with it.
        Assert.Equal(("08:30", 6), ((string)Assert.Single(updated["businessHours"].AsArray())["startTime"], (int)updated["businessHours"][0]["dayOfWeekStart"]));
        // Holidays were not sent, so the stored Christmas entry remains.
        Assert.Equal("Christmas", (string)Assert.Single(updated["holidays"].AsArray())["holidayName"]);
    }

    [Fact]
    public async Task Delete_removes_the_profile()
    {
        var client = host.Client(Database.NewTenant());
        var profile = await Create(client, new { name = "Office" });

        Assert.True((bool)(await client.Delete($"api/ScheduleProfile/{profile["id"]}"))["data"]["success"]);
        await client.Get($"api/ScheduleProfile/{profile["id"]}", HttpStatusCode.NotFound);
    }
}
