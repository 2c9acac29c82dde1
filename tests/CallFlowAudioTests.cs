/*
 * Drives the call-flow audio endpoints, which take multipart forms rather than JSON bodies. Form
 * builds a form from an anonymous object's properties plus an optional file part. Create posts
 * that form, expects 201 and returns the data node. Uploaded files are then read back from disk
 * under Host.AudioFolder, so the test process and the host must share that folder.
 */
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

namespace Dialplan.Tests;

[Collection(nameof(Host))]
public class CallFlowAudioTests(Host host)
{
    /// <summary>
    /// Fixed bytes used as an upload body; the tests compare the stored file with them byte for
    /// byte.
    /// </summary>
    private static readonly byte[] Wave = Encoding.ASCII.GetBytes("RIFF\x24\0\0\0WAVEfmt ");

    private static MultipartFormDataContent Form(object fields, byte[] file = null)
    {
        var form = new MultipartFormDataContent();
        // Each public property becomes a text part under its own name, its value formatted by
        // interpolation, so PriorityOrder = 3 is sent as "3".
        foreach (var field in fields.GetType().GetProperties())
            form.Add(new StringContent($"{field.GetValue(fields)}"), field.Name);
        if (file is not null)
            form.Add(new ByteArrayContent(file), "audioFile", "prompt.wav");
        return form;
    }

    private static async Task<JsonNode> Create(HttpClient client, object fields, byte[] file = null)
        => (await client.PostAsync("api/CallFlowAudio", Form(fields, file)).Json(HttpStatusCode.Created))["data"];

    [Fact]
    public async Task Create_keeps_the_upload_under_the_audio_folder_or_the_text_to_speech()
    {
        var client = host.Client(Database.NewTenant());
        var upload = await Create(client, new { Name = "Welcome", AudioType = "Greeting", Description = "Front desk" }, Wave);
        Assert.Equal(("Welcome", "Greeting", "Front desk"), ((string)upload["name"], (string)upload["audioType"], (string)upload["description"]));
        string path = (string)upload["audioFilePath"];
        // The stored path must lie inside the host's temporary AudioFolder, and the file there
        // must hold exactly the uploaded bytes.
        Assert.StartsWith(host.AudioFolder, path);
        Assert.Equal(Wave, await File.ReadAllBytesAsync(path));

        var speech = await Create(client, new { Name = "Hold", AudioType = "Ooh", TextToSpeech = "Please hold", PriorityOrder = 3 });
        Assert.Equal(("Please hold", 3), ((string)speech["textToSpeech"], (int)speech["priorityOrder"]));
        // An audio made from text to speech, with no file, answers no audioFilePath value.
        Assert.Null(speech["audioFilePath"]);
    }

    [Fact]
    public async Task Create_refuses_an_unknown_audio_type()
    {
        // Jingle is not an accepted audio type, so create answers 400 instead of 201.
        await host.Client(Database.NewTenant()).PostAsync("api/CallFlowAudio", Form(new { Name = "X", AudioType = "Jingle" })).Json(HttpStatusCode.BadRequest);
    }

    [Fact]
    public async Task List_answers_the_tenants_audios_of_the_type_given()
    {
        var client = host.Client(Database.NewTenant());
        var greeting = await Create(client, new { Name = "Welcome", AudioType = "Greeting", TextToSpeech = "Hello" });
        await Create(client, new { Name = "Hold", AudioType = "Ooh", TextToSpeech = "Please hold" });

        // With no filter both of this tenant's audios count; with audioType=Greeting only the
        // greeting remains.
        Assert.Equal(2, (int)(await client.Get("api/CallFlowAudio"))["data"]["totalCount"]);
        var greetings = (await client.Get("api/CallFlowAudio?audioType=Greeting"))["data"];
        Assert.Equal((string)greeting["id"], (string)Assert.Single(greetings["callFlowAudios"].AsArray())["id"]);
    }

    [Fact]
    public async Task Get_answers_one_audio()
    {
        var client = host.Client(Database.NewTenant());
        var audio = await Create(client, new { Name = "Welcome", AudioType = "Greeting", TextToSpeech = "Hello" });

        var stored = (await client.Get($"api/CallFlowAudio/{audio["id"]}"))["data"]["callFlowAudio"];
        Assert.Equal(("Welcome", "Hello"), ((string)stored["name"], (string)stored["textToSpeech"]));
        // Another tenant asking for the same id gets 404, so the lookup is bound to the caller's
        // tenant.
        await host.Client(Database.NewTenant()).Get($"api/CallFlowAudio/{audio["id"]}", HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Update_changes_the_given_members_and_stores_a_new_file()
    {
        var client = host.Client(Database.NewTenant());
        var audio = await Create(client, new { Name = "Welcome", AudioType = "Greeting", TextToSpeech = "Hello" }, Wave);
        byte[] newWave = Encoding.ASCII.GetBytes("RIFF\x30\0\0\0WAVEdata");

        var form = Form(new { Name = "Welcome back" });
        form.Add(new ByteArrayContent(newWave), "AudioFile", "new.wav");
        var updated = (await client.PutAsync($"api/CallFlowAudio/{audio["id"]}", form).Json())["data"]["callFlowAudio"];

        Assert.Equal(("Welcome back", "Hello"), ((string)updated["name"], (string)updated["textToSpeech"]));
        // A new upload must give a new path, while TextToSpeech, which is not sent, keeps Hello.
        Assert.NotEqual((string)audio["audioFilePath"], (string)updated["audioFilePath"]);
        Assert.Equal(newWave, await File.ReadAllBytesAsync((string)updated["audioFilePath"]));
    }

    [Fact]
    public async Task Delete_removes_the_audio()
    {
        var client = host.Client(Database.NewTenant());
        var audio = await Create(client, new { Name = "Welcome", AudioType = "Greeting", TextToSpeech = "Hello" });

        Assert.True((bool)(await client.Delete($"api/CallFlowAudio/{audio["id"]}"))["data"]["success"]);
        await client.Get($"api/CallFlowAudio/{audio["id"]}", HttpStatusCode.NotFound);
        // A second delete of the same id answers 404 rather than success.
        await client.Delete($"api/CallFlowAudio/{audio["id"]}", HttpStatusCode.NotFound);
    }
}
