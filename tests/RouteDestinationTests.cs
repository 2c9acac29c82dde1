/*
 * Tests the route-destination endpoints, including a destination's links to a call queue, a
 * voicemail box and a parent destination. Tree builds that graph through the API in dependency
 * order: the queue and voicemail first, then the parent, then the child that points at all three.
 * It returns their ids. Tests then read the links back through Get, which unwraps
 * data.routeDestination.
 */
using System.Net;
using System.Text.Json.Nodes;

namespace Dialplan.Tests;

[Collection(nameof(Host))]
public class RouteDestinationTests(Host host)
{
    /// <summary>
    /// Posts a body and returns only the new id as a string, ready to be used as a link in later
    /// bodies.
    /// </summary>
    private static async Task<string> Create(HttpClient client, string path, object body) => (string)(await client.Post(path, body))["data"]["id"];

    /// <summary>
    /// On a 404 answer the data node may be absent, so the null-conditional makes the helper return
    /// null instead of throwing.
    /// </summary>
    private static async Task<JsonNode> Get(HttpClient client, string id, HttpStatusCode expected = HttpStatusCode.OK)
        => (await client.Get($"api/RouteDestination/{id}", expected))["data"]?["routeDestination"];

    /// <summary>
    /// A queue, a voicemail box, a parent and a child linked to all three.
    /// </summary>
    private static async Task<(string Queue, string Voicemail, string Parent, string Child)> Tree(HttpClient client)
    {
        string queue = await Create(client, "api/CallQueue", new { name = "Sales" });
        string voicemail = await Create(client, "api/Voicemail", new { name = "Sales box", storagePath = "/vm/sales" });
        string parent = await Create(client, "api/RouteDestination", new { routeType = "schedule", name = "Main" });
        // The child must be created last, because each of its links has to name a record that
        // already exists.
        string child = await Create(client, "api/RouteDestination", new { routeType = "queue", name = "Sales", callQueueId = queue, voicemailConfigId = voicemail, parentRouteDestinationId = parent });
        return (queue, voicemail, parent, child);
    }

    [Fact]
    public async Task Create_refuses_a_link_to_an_unknown_queue()
    {
        var client = host.Client(Database.NewTenant());
        // A random queue id names no queue, so create refuses the link with 400.
        await client.Post("api/RouteDestination", new { routeType = "queue", name = "Sales", callQueueId = Guid.NewGuid().ToString() }, HttpStatusCode.BadRequest);
    }

    [Fact]
    public async Task Get_answers_the_destination_with_its_links()
    {
        var client = host.Client(Database.NewTenant());
        var (queue, voicemail, parent, child) = await Tree(client);

        var parentNode = await Get(client, parent);
        // The parent lists its single child, and the child answers its linked queue, voicemail and
        // parent with their ids and names.
        Assert.Equal(child, (string)Assert.Single(parentNode["childrenRouteDestinations"].AsArray())["id"]);

        var childNode = await Get(client, child);
        Assert.Equal((queue, "Sales", voicemail, "Sales box", parent),
            ((string)childNode["callQueue"]["id"], (string)childNode["callQueue"]["name"], (string)childNode["voicemailConfig"]["id"], (string)childNode["voicemailConfig"]["name"], (string)childNode["parentRouteDestination"]["id"]));
    }

    [Fact]
    public async Task List_answers_the_tenants_destinations()
    {
        var client = host.Client(Database.NewTenant());
        await Tree(client);

        var list = (await client.Get("api/RouteDestination"))["data"];
        // Only two destinations are counted, because the queue and the voicemail made by Tree are
        // not route destinations.
        Assert.Equal(2, (int)list["totalCount"]);
        Assert.Equal(["Main", "Sales"], list["routeDestinations"].AsArray().Select(d => (string)d["name"]).Order());
    }

    [Fact]
    public async Task Update_changes_the_destination_its_route_names()
    {
        var client = host.Client(Database.NewTenant());
        var (queue, _, _, child) = await Tree(client);

        await client.Put($"api/RouteDestination/{child}", new { name = "Sales desk" });
        var stored = await Get(client, child);
        // Changing only the name leaves callQueueId as it was at creation.
        Assert.Equal(("Sales desk", queue), ((string)stored["name"], (string)stored["callQueueId"]));

        // Update applies the same link check as create, so an unknown queue id gives 400.
        await client.Put($"api/RouteDestination/{child}", new { callQueueId = Guid.NewGuid().ToString() }, HttpStatusCode.BadRequest);
        await client.Put($"api/RouteDestination/{Guid.NewGuid()}", new { name = "x" }, HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Delete_removes_the_destination_from_get_and_its_parent()
    {
        var client = host.Client(Database.NewTenant());
        var (_, _, parent, child) = await Tree(client);

        await client.Delete($"api/RouteDestination/{child}");
        await Get(client, child, HttpStatusCode.NotFound);
        // After the delete, the parent's child list is empty rather than holding a link to the
        // deleted child.
        Assert.Empty((await Get(client, parent))["childrenRouteDestinations"].AsArray());
        await client.Delete($"api/RouteDestination/{child}", HttpStatusCode.NotFound);
    }
}
