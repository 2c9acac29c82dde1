/*
 * Extends IHost with a startup step that runs database migration for DialplanDbContext when
 * configuration turns it on. It resolves the logger, context and configuration from a temporary
 * scope. A failed migration is logged and not rethrown, so the host is always returned and startup
 * goes on.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace CYVITIX.DialplanPostgres.Extensions
{
    public static class HostExtensions
    {
        public static IHost MigrateCyvitixDbContext(this IHost webHost)
        {
            // DialplanDbContext is resolved from a scope created here and disposed at the end of
            // the block, so the context does not outlive this call.
            using (var scope = webHost.Services.CreateScope())
            {
                var services = scope.ServiceProvider;
                var logger = services.GetRequiredService<ILogger<DialplanDbContext>>();
       
                var context = services.GetRequiredService<DialplanDbContext>();
                var configuration = services.GetRequiredService<IConfiguration>();

                // The switch is read from the ConnectionStrings section under the key
                // EnableMigration, not from an ordinary setting.
                var enableMigration = configuration.GetConnectionString("EnableMigration");

                // Only the exact text "True" enables migration; "true", "1" or a missing key all
                // fall through to the skip warning.
                if (enableMigration == "True")
                {
                    try
                    {
                        logger.LogInformation("Starting database migration");
                        context.MigrateDb();
                        logger.LogInformation("Database migration completed");
                    }
                    catch (Exception ex)
                    {
                        // The exception is swallowed after logging, so the app keeps starting
                        // against a database that may not be migrated.
                        logger.LogError(ex, "An error occurred while migrating the database");
                    }
                    return webHost;
                }
         
                logger.LogWarning("Migration skipped the database, EnableMigration : false");
            }
            return webHost;
        }
    }
}
