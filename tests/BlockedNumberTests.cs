/*
 * Exercises the blocked-number REST endpoints through the shared Host. Each test signs in as a
 * fresh tenant from Database.NewTenant, so numbers stored by one test never show up in another.
 * The add and remove calls post a list and answer the tenant's whole list. The tests check that
 * numbers merge, that removal works and that each tenant sees only its own list.
 */
using System.Net;
using System.Text.Json.Nodes;

namespace Dialplan.Tests;

[Collection(nameof(Host))]
public class BlockedNumberTests(Host host)
{
    /// <summary>
    /// Reads data.numbers as strings in answer order, so the assertions compare ordered arrays.
    /// </summary>
    private static string[] Numbers(JsonNode answer) => answer["data"]["numbers"].AsArray().Select(n => (string)n).ToArray();

    [Fact]
    public async Task A_call_without_a_token_is_refused()
    {
        // Client(null) sends no Authorization header, so the endpoint must answer 401.
        using var response = await host.Client(null).GetAsync("api/BlockedNumber");
        Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
    }

    [Fact]
    public async Task Add_merges_the_numbers_without_repeats()
    {
        var client = host.Client(Database.NewTenant());
        await client.Post("api/BlockedNumber/add", new { numbers = new[] { "+441234500", "+441234501" } });

        // Re-adding a stored number must not duplicate it: the list stays at two and totalCount
        // matches.
        var answer = await client.Post("api/BlockedNumber/add", new { numbers = new[] { "+441234500" } });
        Assert.Equal(["+441234500", "+441234501"], Numbers(answer));
        Assert.Equal(2, (int)answer["data"]["totalCount"]);
    }

    [Fact]
    public async Task Remove_takes_the_numbers_out_and_a_tenant_without_numbers_is_not_found()
    {
        var client = host.Client(Database.NewTenant());
        await client.Post("api/BlockedNumber/add", new { numbers = new[] { "+441234500", "+441234501" } });

        var answer = await client.Post("api/BlockedNumber/remove", new { numbers = new[] { "+441234501" } });
        Assert.Equal(["+441234500"], Numbers(answer));

        // A brand-new tenant has no stored list, so remove answers 404 instead of an empty list.
        await host.Client(Database.NewTenant()).Post("api/BlockedNumber/remove", new { numbers = new[] { "+441234500" } }, HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task Get_answers_the_tenants_own_numbers()
    {
        var client = host.Client(Database.NewTenant());
        await client.Post("api/BlockedNumber/add", new { numbers = new[] { "+441234500" } });

        Assert.Equal(["+441234500"], Numbers(await client.Get("api/BlockedNumber")));
        // Get for a tenant with nothing stored still answers 200, with an empty list, unlike
        // remove.
        Assert.Empty(Numbers(await host.Client(Database.NewTenant()).Get("api/BlockedNumber")));
    }
}
