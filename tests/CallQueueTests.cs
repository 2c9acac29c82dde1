/*
 * Covers the call-queue REST endpoints for create, list, get, update and delete. Each test runs
 * under a fresh tenant, so counts start at zero. The tests pin the defaults the server gives to
 * members that are not sent. They also check that an update changes only the members present in
 * its body.
 */
using System.Net;
using System.Text.Json.Nodes;

namespace Dialplan.Tests;

[Collection(nameof(Host))]
public class CallQueueTests(Host host)
{
    /// <summary>
    /// Returns the data node of the create answer, which holds the stored queue with its id and any
    /// defaulted members.
    /// </summary>
    private static async Task<JsonNode> Create(HttpClient client, object queue) => (await client.Post("api/CallQueue", queue))["data"];

    [Fact]
    public async Task Create_keeps_the_members_given_and_the_defaults_of_the_rest()
    {
        var client = host.Client(Database.NewTenant());
        var full = await Create(client, new
        {
            name = "Sales", ringStrategy = "longest", maxWaitTimeSeconds = 120, maxQueueSize = 4, musicOnHoldClass = "jazz",
            entryAnnouncementText = "Welcome", periodicCallerAnnouncementText = "Still there", periodicCallerAnnouncementFrequencySeconds = 60
        });
        // Every member sent must come back unchanged; periodicCallerAnnouncementText is sent but
        // not checked here.
        Assert.Equal(("longest", 120, 4, "jazz", "Welcome", 60),
            ((string)full["ringStrategy"], (int)full["maxWaitTimeSeconds"], (int)full["maxQueueSize"], (string)full["musicOnHoldClass"], (string)full["entryAnnouncementText"], (int)full["periodicCallerAnnouncementFrequencySeconds"]));

        var plain = await Create(client, new { name = "Support" });
        // With only a name sent, the queue gets ringall, a 300 second wait, a queue size of 10 and
        // the default music class.
        Assert.Equal(("ringall", 300, 10, "default"), ((string)plain["ringStrategy"], (int)plain["maxWaitTimeSeconds"], (int)plain["maxQueueSize"], (string)plain["musicOnHoldClass"]));
    }

    [Fact]
    public async Task Create_without_a_name_answers_an_error()
    {
        // A body with no name fails validation, so create answers 400.
        await host.Client(Database.NewTenant()).Post("api/CallQueue", new { maxQueueSize = 4 }, HttpStatusCode.BadRequest);
    }

    [Fact]
    public async Task List_answers_the_tenants_queues()
    {
        var client = host.Client(Database.NewTenant());
        await Create(client, new { name = "Sales" });
        await Create(client, new { name = "Support" });

        var list = (await client.Get("api/CallQueue"))["data"];
        Assert.Equal(2, (int)list["totalCount"]);
        // The names are sorted before they are compared, because the list's own order is not
        // checked.
        Assert.Equal(["Sales", "Support"], list["callQueues"].AsArray().Select(q => (string)q["name"]).Order());
    }

    [Fact]
    public async Task Get_answers_one_queue()
    {
        var client = host.Client(Database.NewTenant());
        var sales = await Create(client, new { name = "Sales" });

        Assert.Equal("Sales", (string)(await client.Get($"api/CallQueue/{sales["id"]}"))["data"]["callQueue"]["name"]);
        // The same queue id is not visible to a different tenant, which gets 404.
        await host.Client(Database.NewTenant()).Get($"api/CallQueue/{sales["id"]}", HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Update_changes_only_the_members_given()
    {
        var client = host.Client(Database.NewTenant());
        var queue = await Create(client, new { name = "Sales", maxQueueSize = 4 });

        // Only maxWaitTimeSeconds is sent, so name Sales and maxQueueSize 4 from create must
        // survive the update.
        var updated = (await client.Put($"api/CallQueue/{queue["id"]}", new { maxWaitTimeSeconds = 45 }))["data"]["callQueue"];
        Assert.Equal(("Sales", 45, 4), ((string)updated["name"], (int)updated["maxWaitTimeSeconds"], (int)updated["maxQueueSize"]));
        // A random id matches no queue, so update answers 404.
        await client.Put($"api/CallQueue/{Guid.NewGuid()}", new { maxWaitTimeSeconds = 45 }, HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Delete_removes_the_queue()
    {
        var client = host.Client(Database.NewTenant());
        var queue = await Create(client, new { name = "Sales" });

        Assert.True((bool)(await client.Delete($"api/CallQueue/{queue["id"]}"))["data"]["success"]);
        await client.Get($"api/CallQueue/{queue["id"]}", HttpStatusCode.NotFound);
        await client.Delete($"api/CallQueue/{queue["id"]}", HttpStatusCode.NotFound);
    }
}
