/*
 * Exercises the two bulk set-up endpoints, teamsetup and ddisetup. Each creates several linked
 * records in one call and answers counts, created ids and per-part errors. The tests check that
 * later parts link to parts made earlier in the same call. They check that a bad rule or refused
 * record is reported in errors while the rest are still made. They also check that a part given
 * only an id reuses the existing record.
 */
using System.Text.Json.Nodes;

namespace Dialplan.Tests;

[Collection(nameof(Host))]
public class SetupTests(Host host)
{
    [Fact]
    public async Task A_team_set_up_makes_every_part_linked_to_the_ones_before()
    {
        var client = host.Client(Database.NewTenant());
        var answer = (await client.Post("api/Dialplan/teamsetup", new
        {
            callFlowAudios = new[] { new { name = "Welcome", audioType = "Greeting", audioText = "Hello" } },
            callQueue = new { name = "Team queue", maxQueueSize = 5 },
            voicemail = new { name = "Team box", storagePath = "/vm/team" },
            scheduleProfile = new { name = "Team hours", business_hours = new[] { new { start = "09:00", end = "17:00", day_index = 1 } } },
            routeDestination = new { routeType = "queue", name = "Team" },
            routingRules = new[]
            {
                new { priorityOrder = 1, actionApp = "CheckSchedule", onActionFailureTriggerEvent = "AFTER_HOURS_EVENT" },
                new { priorityOrder = 2, actionApp = "ProcessQueue", onActionFailureTriggerEvent = "QUEUE_TIMEOUT" }
            },
            overflowRules = new[] { new { triggerEvent = "QUEUE_TIMEOUT", actionApp = "SendToVoicemail" } }
        }))["data"];

        Assert.Empty(answer["errors"].AsArray());
        // Counts are read in the order listed: one of each part, except two routing rules.
        Assert.Equal([1, 1, 1, 1, 1, 2, 1], new[] { "callFlowAudiosCreated", "callQueuesCreated", "voicemailsCreated", "scheduleProfilesCreated", "routeDestinationsCreated", "routingRulesCreated", "overflowRulesCreated" }.Select(kind => (int)answer[kind]));
        // The counts 1+1+1+1+1+2+1 add up to 8, one created id per record.
        Assert.Equal(8, answer["createdIds"].AsArray().Count);

        // The tenant is new, so its only destination is the one set-up just made.
        var destination = (await client.Get("api/RouteDestination"))["data"]["routeDestinations"][0];
        var stored = (await client.Get($"api/RouteDestination/{destination["id"]}"))["data"]["routeDestination"];
        // The destination is linked to the queue and voicemail box made in the same call, and its
        // rules come back in priority order, 1 then 2.
        Assert.Equal(("Team queue", "Team box"), ((string)stored["callQueue"]["name"], (string)stored["voicemailConfig"]["name"]));
        Assert.Equal(["CheckSchedule", "ProcessQueue"], stored["routingRules"].AsArray().Select(rule => (string)rule["action"]));
    }

    [Fact]
    public async Task A_ddi_set_up_reports_every_id_made()
    {
        var client = host.Client(Database.NewTenant());
        var answer = (await client.Post("api/Dialplan/ddisetup", new
        {
            routeDestination = new { routeType = "ddi", name = "0207 946 0000" },
            scheduleProfile = new { name = "Office", businessHours = new[] { new { startTime = "08:00", endTime = "18:00", dayOfWeekStart = 1, dayOfWeekEnd = 5 } } },
            routingRules = new[] { new { priorityOrder = 1, actionApp = "IsNumberBlocked", onActionSuccessTriggerEvent = "NUMBER_BLOCKED" } },
            userDialData = new { userId = "u-1", sipUsername = "alice", dialTimeout = 25 },
            overflowRules = new[] { new { triggerEvent = "DDI_NO_ANSWER", actionApp = "Hangup" } }
        }))["data"];

        var ids = answer["createdEntityIds"];
        // ddisetup reports ids keyed by kind; the keys are sorted before comparing, and
        // userDialData adds no key of its own.
        Assert.Equal(["OverflowRule", "RouteDestination", "RoutingRule", "ScheduleProfile"], ids.AsObject().Select(kind => kind.Key).Order());
        // RoutingRule holds comma-separated ids; there are two here though one rule was sent,
        // because the Dial rule built from userDialData is counted too.
        Assert.Equal(2, ((string)ids["RoutingRule"]).Split(',').Length);

        var stored = (await client.Get($"api/RouteDestination/{ids["RouteDestination"]}"))["data"]["routeDestination"];
        var dial = stored["routingRules"].AsArray().Single(rule => (string)rule["action"] == "Dial");
        // The Dial rule's data joins timeout 25 and SIP user alice into a single string.
        Assert.Equal("{call_timeout=25}user/alice", (string)dial["actionAppData"]);
    }

    [Fact]
    public async Task A_rule_with_an_unknown_action_fails_alone()
    {
        var client = host.Client(Database.NewTenant());
        var answer = (await client.Post("api/Dialplan/teamsetup", new
        {
            routeDestination = new { routeType = "queue", name = "Team" },
            routingRules = new[] { new { priorityOrder = 1, actionApp = "Teleport" }, new { priorityOrder = 2, actionApp = "Hangup" } },
            overflowRules = new[] { new { triggerEvent = "QUEUE_FULL", actionApp = "Hangup" } }
        }))["data"];

        // Teleport is refused, but Hangup and the overflow rule are still stored, so the answer is
        // marked as a partial success.
        Assert.True((bool)answer["isPartialSuccess"]);
        Assert.Contains("Teleport", (string)Assert.Single(answer["errors"].AsArray()));
        // Only the rule with a known action counts: one destination, one routing rule and one
        // overflow rule.
        Assert.Equal((1, 1, 1), ((int)answer["routeDestinationsCreated"], (int)answer["routingRulesCreated"], (int)answer["overflowRulesCreated"]));
    }

    [Fact]
    public async Task A_set_up_uses_a_part_that_exists_and_goes_on_past_a_part_the_store_refuses()
    {
        var client = host.Client(Database.NewTenant());
        // The queue exists before set-up runs, and set-up is given only its id.
        string queue = (string)(await client.Post("api/CallQueue", new { name = "Existing" }))["data"]["id"];

        var answer = (await client.Post("api/Dialplan/teamsetup", new
        {
            callQueue = new { id = queue },
            voicemail = new { name = "No storage path" },
            routeDestination = new { routeType = "queue", name = "Team" }
        }))["data"];

        // The existing queue is reused, so none is counted; the voicemail without a storage path
        // is refused; the destination is still made.
        Assert.Equal((0, 0, 1), ((int)answer["callQueuesCreated"], (int)answer["voicemailsCreated"], (int)answer["routeDestinationsCreated"]));
        Assert.Contains("Voicemail", (string)Assert.Single(answer["errors"].AsArray()));
        var destination = (await client.Get("api/RouteDestination"))["data"]["routeDestinations"][0];
        // The new destination links to the queue that existed before set-up.
        Assert.Equal(queue, (string)destination["callQueueId"]);
    }
}
