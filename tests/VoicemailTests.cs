/*
 * Drives the voicemail HTTP API through the shared test host: create, list, get, update and
 * delete, each test under a fresh tenant so counts start from zero. Create posts a body and
 * answers the response's data node. Get and update nest the box under data.voicemail. Bodies are
 * anonymous objects with camelCase members, and the expected status passed to a client call checks
 * error answers such as 400 and 404.
 */
using System.Net;
using System.Text.Json.Nodes;

namespace Dialplan.Tests;

[Collection(nameof(Host))]
public class VoicemailTests(Host host)
{
    private static async Task<JsonNode> Create(HttpClient client, object voicemail) => (await client.Post("api/Voicemail", voicemail))["data"];

    [Fact]
    public async Task Create_keeps_the_members_given_and_the_defaults_of_the_rest()
    {
        var client = host.Client(Database.NewTenant());
        // Every optional member except transcriptionEnabled is sent, so those values must come
        // back as given, while transcriptionEnabled must come back true.
        var full = await Create(client, new { name = "Sales", storagePath = "/vm/sales", greetingText = "Leave a message", recordingEnabled = false, mailboxExtension = "2001", voicemailPin = "9876" });
        Assert.Equal(("Leave a message", false, true, "2001", "9876"),
            ((string)full["greetingText"], (bool)full["recordingEnabled"], (bool)full["transcriptionEnabled"], (string)full["mailboxExtension"], (string)full["voicemailPin"]));

        // With only name and storagePath sent, recordingEnabled and transcriptionEnabled default
        // to true and the PIN to "1234".
        var plain = await Create(client, new { name = "Support", storagePath = "/vm/support" });
        Assert.Equal((true, true, "1234"), ((bool)plain["recordingEnabled"], (bool)plain["transcriptionEnabled"], (string)plain["voicemailPin"]));
    }

    [Fact]
    public async Task Create_without_a_storage_path_answers_an_error()
    {
        // storagePath is required, so a body without it must answer 400.
        await host.Client(Database.NewTenant()).Post("api/Voicemail", new { name = "Sales" }, HttpStatusCode.BadRequest);
    }

    [Fact]
    public async Task List_answers_the_tenants_boxes()
    {
        var client = host.Client(Database.NewTenant());
        await Create(client, new { name = "Sales", storagePath = "/vm/sales" });
        await Create(client, new { name = "Support", storagePath = "/vm/support" });

        // totalCount is 2 because the tenant is new and holds only the two boxes created here.
        Assert.Equal(2, (int)(await client.Get("api/Voicemail"))["data"]["totalCount"]);
    }

    [Fact]
    public async Task Get_answers_one_box()
    {
        var client = host.Client(Database.NewTenant());
        var voicemail = await Create(client, new { name = "Sales", storagePath = "/vm/sales" });

        Assert.Equal("/vm/sales", (string)(await client.Get($"api/Voicemail/{voicemail["id"]}"))["data"]["voicemail"]["storagePath"]);
        // Another tenant asking for the same id gets 404, as boxes are scoped to the tenant that
        // created them.
        await host.Client(Database.NewTenant()).Get($"api/Voicemail/{voicemail["id"]}", HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Update_changes_only_the_members_given()
    {
        var client = host.Client(Database.NewTenant());
        var voicemail = await Create(client, new { name = "Sales", storagePath = "/vm/sales", greetingText = "Hello" });

        // name is not sent, so it keeps "Sales" while the two sent members change.
        var updated = (await client.Put($"api/Voicemail/{voicemail["id"]}", new { greetingText = "We are closed", voicemailPin = "4321" }))["data"]["voicemail"];
        Assert.Equal(("Sales", "We are closed", "4321"), ((string)updated["name"], (string)updated["greetingText"], (string)updated["voicemailPin"]));
        // A random id that names no box answers 404.
        await client.Put($"api/Voicemail/{Guid.NewGuid()}", new { greetingText = "x" }, HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Delete_removes_the_box()
    {
        var client = host.Client(Database.NewTenant());
        var voicemail = await Create(client, new { name = "Sales", storagePath = "/vm/sales" });

        Assert.True((bool)(await client.Delete($"api/Voicemail/{voicemail["id"]}"))["data"]["success"]);
        // After deletion, the same tenant's get for that id answers 404.
        await client.Get($"api/Voicemail/{voicemail["id"]}", HttpStatusCode.NotFound);
    }
}
