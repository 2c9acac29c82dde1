/*
 * Runs the real program on Kestrel for the whole test collection. The constructor picks two free
 * loopback ports, switches to Kestrel and starts the server. ConfigureWebHost points the REST and
 * gRPC endpoints, discovery and the audio folder at those ports and a temporary folder. Client
 * builds an HttpClient for the REST port and signs its token with the host's own Jwt:Key.
 * HttpExtensions sends requests, asserts the status and parses the JSON body.
 */
extern alias signin;

using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using signin::SignIn;

namespace Dialplan.Tests;

/// <summary>
/// The program itself on Kestrel: REST and gRPC on free loopback ports, PostgreSQL from
/// ConnectionStrings__DatabaseConnection.
/// </summary>
public sealed class Host : WebApplicationFactory<Program>
{
    /// <summary>
    /// Field initialisers pick the ports at construction, before StartServer calls
    /// ConfigureWebHost, which reads them.
    /// </summary>
    private readonly string _restUrl = $"http://127.0.0.1:{FreePort()}";
    private readonly string _grpcUrl = $"http://127.0.0.1:{FreePort()}";

    public string AudioFolder { get; } = Directory.CreateTempSubdirectory("audio").FullName;

    public Host()
    {
        // UseKestrel must come before StartServer, so the program listens on real ports instead of
        // the in-memory test server.
        UseKestrel();
        StartServer();
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("Kestrel:Endpoints:Rest:Url", _restUrl);
        builder.UseSetting("Kestrel:Endpoints:Grpc:Url", _grpcUrl);
        // Discovery for CYVITIX.Dialplan resolves to this host's own gRPC endpoint.
        builder.UseSetting("Discovery:CYVITIX.Dialplan", _grpcUrl);
        builder.UseSetting("AudioFolder", AudioFolder);
    }

    /// <summary>
    /// A REST client signed in as the tenant (no tenant: no token).
    /// </summary>
    public HttpClient Client(string tenantCode)
    {
        var client = new HttpClient { BaseAddress = new Uri(_restUrl) };
        if (tenantCode is not null)
        {
            // The key comes from the running host's configuration, so the token is signed with the
            // same key the program was built with.
            string key = Services.GetRequiredService<IConfiguration>()["Jwt:Key"];
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", TokenIssuer.Mint(key, tenantCode));
        }
        return client;
    }

    private static int FreePort()
    {
        using var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Port 0 lets the operating system choose a free port; the listener is disposed at return,
        // leaving the port for Kestrel.
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }
}

[CollectionDefinition(nameof(Host))]
public class HostCollection : ICollectionFixture<Host>;

public static class HttpExtensions
{
    /// <summary>
    /// The answer's JSON body, after checking its status.
    /// </summary>
    public static async Task<JsonNode> Json(this Task<HttpResponseMessage> call, HttpStatusCode expected = HttpStatusCode.OK)
    {
        using var response = await call;
        string body = await response.Content.ReadAsStringAsync();
        // On a wrong status the failure message carries the status and body, which shows the
        // server's error.
        Assert.True(expected == response.StatusCode, $"{response.StatusCode}: {body}");
        return JsonNode.Parse(body);
    }

    public static Task<JsonNode> Post(this HttpClient client, string path, object body, HttpStatusCode expected = HttpStatusCode.OK)
        => client.PostAsJsonAsync(path, body).Json(expected);

    public static Task<JsonNode> Put(this HttpClient client, string path, object body, HttpStatusCode expected = HttpStatusCode.OK)
        => client.PutAsJsonAsync(path, body).Json(expected);

    public static Task<JsonNode> Get(this HttpClient client, string path, HttpStatusCode expected = HttpStatusCode.OK)
        => client.GetAsync(path).Json(expected);

    public static Task<JsonNode> Delete(this HttpClient client, string path, HttpStatusCode expected = HttpStatusCode.OK)
        => client.DeleteAsync(path).Json(expected);
}
