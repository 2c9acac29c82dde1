/*
 * Maps the dialplan entities onto a database through Entity Framework Core and applies migrations
 * on demand. Both save paths stamp audit timestamps on each added or modified tracked entity
 * before calling the base save, so callers never set ModifiedDate themselves. Model building puts
 * tables under one default schema, then applies each entity's configuration class.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using ServiceRegister;
using CYVITIX.DialplanPostgres.BaseEntities;
using CYVITIX.DialplanPostgres.DomainModels;
using CYVITIX.DialplanPostgres.DatabaseSetup.Configurations;

namespace CYVITIX.DialplanPostgres
{
	public class DialplanDbContext : DbContext, IUnitOfWork, IModule
	{
		private readonly ILogger<DialplanDbContext> _logger;

		public DialplanDbContext(DbContextOptions<DialplanDbContext> options, ILogger<DialplanDbContext> logger) : base(options)
		{
			_logger = logger;
		}

		public DbSet<RouteDestination> RouteDestinations { get; set; }
		public DbSet<ScheduleProfile> ScheduleProfiles { get; set; }
		public DbSet<RoutingRule> RoutingRules { get; set; }
		public DbSet<OverflowRule> OverflowRules { get; set; }
		public DbSet<CallFlowAudio> CallFlowAudios { get; set; }
		public DbSet<Voicemail> Voicemails { get; set; }
		public DbSet<CallQueue> CallQueues { get; set; }
		public DbSet<BlockedNumber> BlockedNumbers { get; set; }

		/// <summary>
		/// Reads the pending list first so Migrate runs only when there is something to apply. The
		/// applied list is logged afterwards either way, recording the schema state after each
		/// call.
		/// </summary>
		public void MigrateDb()
		{
			var pendingMigrations = Database.GetPendingMigrations().ToList();
			_logger.LogInformation("Checking for pending migrations...");

			if (!pendingMigrations.Any())
			{
				_logger.LogInformation("No pending migrations found for '{Context}'.", nameof(DialplanDbContext));
			}
			else
			{
				_logger.LogInformation("Found {Count} pending migrations: {Migrations}", pendingMigrations.Count, string.Join(", ", pendingMigrations));
				_logger.LogInformation("Applying pending migrations...");
				Database.Migrate();
				_logger.LogInformation("Migrations applied.");
			}

			var appliedMigrations = Database.GetAppliedMigrations().ToList();
			_logger.LogInformation("Currently applied migrations: {Migrations}", string.Join(", ", appliedMigrations));
		}

		public override async Task<int> SaveChangesAsync(CancellationToken cancellationToken = default)
		{
			var utcNow = DateTime.UtcNow;
			// Only Added and Modified entries get timestamps, and each must implement IEntity or
			// the casts below throw InvalidCastException. One utcNow value is shared, so every
			// entry saved together carries the same time.
			var entries = ChangeTracker.Entries().Where(x => x.State == EntityState.Added || x.State == EntityState.Modified);
			foreach (var entry in entries)
			{
				((IEntity)entry.Entity).ModifiedDate = utcNow;
				// A CreatedDate already set on a new entity is kept, and only an empty one gets
				// the save time.
				if (entry.State == EntityState.Added && !((IEntity)entry.Entity).CreatedDate.HasValue)
				{
					((IEntity)entry.Entity).CreatedDate = utcNow;
				}
				_logger.LogInformation("Executing 'SaveChangesAsync' for Entity '{entity}' with State {state}", entry.Entity.GetType().Name, entry.State.ToString());
			}

			return await base.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
		}

		public override int SaveChanges()
		{
			var utcNow = DateTime.UtcNow;
			var entries = ChangeTracker.Entries().Where(x => x.State == EntityState.Added || x.State == EntityState.Modified);
			foreach (var entry in entries)
			{
				((IEntity)entry.Entity).ModifiedDate = utcNow;
				// Here an Added entity always gets the save time as CreatedDate, even if one was
				// already set.
				if (entry.State == EntityState.Added)
				{
					((IEntity)entry.Entity).CreatedDate = utcNow;
				}
			}

			var result = base.SaveChanges();
			// Clearing detaches all entities after saving, so objects saved here are no longer
			// tracked and need reattaching before further changes.
			ChangeTracker.Clear();
			return result;
		}

		protected override void OnModelCreating(ModelBuilder modelBuilder)
		{
			// Tables with no schema of their own are created under 'dialplan'.
			modelBuilder.HasDefaultSchema("dialplan");
			base.OnModelCreating(modelBuilder);

			modelBuilder.ApplyConfiguration(new CYVITIX.DialplanPostgres.EntityConfigurations.RouteDestinationConfig());
			modelBuilder.ApplyConfiguration(new CYVITIX.DialplanPostgres.EntityConfigurations.RoutingRuleConfig());
			modelBuilder.ApplyConfiguration(new OverflowRuleConfig());
			modelBuilder.ApplyConfiguration(new CYVITIX.DialplanPostgres.EntityConfigurations.CallFlowAudioConfig());
			modelBuilder.ApplyConfiguration(new CallQueueConfig());
			modelBuilder.ApplyConfiguration(new CYVITIX.DialplanPostgres.EntityConfigurations.VoicemailConfig());
			modelBuilder.ApplyConfiguration(new CYVITIX.DialplanPostgres.EntityConfigurations.BlockedNumberConfig());
			modelBuilder.ApplyConfiguration(new CYVITIX.DialplanPostgres.EntityConfigurations.ScheduleProfileConfig());
		}
	}
}
