// Stand-in for the sign-in service: prints a bearer token for the tenant named on the command line.
// Run from the repository root: dotnet run --project stubs/signin -- <tenant code>
// The key comes from cyvitix.dialplan/appsettings.json, or from Jwt__Key where that is set.
using Microsoft.Extensions.Configuration;
using SignIn;

var settings = new ConfigurationBuilder()
    .AddJsonFile(Path.Combine(Directory.GetCurrentDirectory(), "cyvitix.dialplan", "appsettings.json"), optional: true)
    .AddEnvironmentVariables()
    .Build();

Console.WriteLine(TokenIssuer.Mint(settings["Jwt:Key"], args[0]));
