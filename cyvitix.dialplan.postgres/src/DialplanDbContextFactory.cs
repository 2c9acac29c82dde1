/*
 * Builds a context for Entity Framework design-time tools such as migrations, taking the
 * connection string from the application's appsettings.json.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Configuration;
using System.IO;

namespace CYVITIX.DialplanPostgres
{
	public class DialplanDbContextFactory : IDesignTimeDbContextFactory<DialplanDbContext>
	{
		public DialplanDbContext CreateDbContext(string[] args)
		{
			// The base path is a 'cyvitix.dialplan' folder beside the current directory, and the
			// JSON file is required, so the tools must run from a sibling project folder.
			IConfigurationRoot configuration = new ConfigurationBuilder()
				.SetBasePath(Path.Combine(Directory.GetCurrentDirectory(), "..", "cyvitix.dialplan"))
				.AddJsonFile("appsettings.json")
				.Build();

			var builder = new DbContextOptionsBuilder<DialplanDbContext>();
			var connectionString = configuration.GetConnectionString("DatabaseConnection");

			builder.UseNpgsql(connectionString, sqlOptions =>
			{
				sqlOptions.MigrationsAssembly("cyvitix.dialplan.postgres");
			})
			.UseSnakeCaseNamingConvention();

			return new DialplanDbContext(builder.Options, null!);
		}
	}
}
