/*
 * Gives tests direct access to the PostgreSQL database named by
 * ConnectionStrings__DatabaseConnection. Before the first repository is handed out, it runs the
 * context's MigrateDb once per test run. Test parallelisation is switched off for the whole
 * assembly.
 */
using CYVITIX.DialplanPostgres;
using CYVITIX.DialplanPostgres.BaseEntities;
using CYVITIX.DialplanPostgres.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dialplan.Tests;

/// <summary>
/// The PostgreSQL that .ci/run starts (ConnectionStrings__DatabaseConnection), with the schema
/// made once by the context's own migration.
/// </summary>
public static class Database
{
    public static readonly string ConnectionString = Environment.GetEnvironmentVariable("ConnectionStrings__DatabaseConnection")
        ?? throw new InvalidOperationException("Set ConnectionStrings__DatabaseConnection to a PostgreSQL database");

    /// <summary>
    /// Lazy runs MigrateDb on first use only and caches true, so later calls skip the migration.
    /// </summary>
    private static readonly Lazy<bool> Migrated = new(() =>
    {
        using var context = NewContext();
        context.MigrateDb();
        return true;
    });

    public static DialplanDbContext NewContext() => new(new DbContextOptionsBuilder<DialplanDbContext>()
        .UseNpgsql(ConnectionString, sql => sql.MigrationsAssembly("cyvitix.dialplan.postgres"))
        .UseSnakeCaseNamingConvention()
        .Options, NullLogger<DialplanDbContext>.Instance);

    public static EntityRepository<T> Repository<T>() where T : Entity, IEntity
    {
        // Forces the migration to run before the new repository makes its first query.
        _ = Migrated.Value;
        return new EntityRepository<T>(NewContext(), NullLogger<EntityRepository<T>>.Instance);
    }

    /// <summary>
    /// Gives a new tenant code on each call, so each test's data stays apart from every other
    /// test's.
    /// </summary>
    public static string NewTenant() => $"t-{Guid.NewGuid():N}";
}
