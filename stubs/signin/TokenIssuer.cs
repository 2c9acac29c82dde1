// Stand-in for the sign-in service, which is not rebuilt: mints a bearer token (HS256) for a
// tenant with the key that the program's settings hold (Jwt:Key).
using System.Text;
using CYVITIX.Service.Base.Services.Context;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace SignIn;

public static class TokenIssuer
{
    /// <summary>
    /// A token whose tenant claim names the tenant, valid for eight hours.
    /// </summary>
    public static string Mint(string key, string tenantCode)
    {
        return new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Claims = new Dictionary<string, object> { [RequestData.TenantClaim] = tenantCode },
            Expires = DateTime.UtcNow.AddHours(8),
            SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(Encoding.UTF8.GetBytes(key)), SecurityAlgorithms.HmacSha256)
        });
    }
}
