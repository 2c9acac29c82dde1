/*
 * Maps OverflowRule for Entity Framework Core. It sets the key and a unique tenant index, adds a
 * lookup index for finding a route's rules by trigger and priority, and stores both enums through
 * the project's conversion helper. It also declares a required link to the source
 * RouteDestination.
 */
namespace CYVITIX.DialplanPostgres.DatabaseSetup.Configurations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CYVITIX.DialplanPostgres.Extensions;

/// <summary>
/// Configures the entity of type <see cref="OverflowRule"/>.
/// </summary>
public class OverflowRuleConfig : IEntityTypeConfiguration<OverflowRule>
{
    /// <summary>
    /// Configure the <see cref="OverflowRule"/>.
    /// </summary>
    public void Configure(EntityTypeBuilder<OverflowRule> builder)
    {
        builder.HasKey(o => o.Id);

        builder.HasIndex(o => new { o.Id, o.TenantCode })
            .IsUnique();

        // The column order fits queries that filter by route and trigger, then sort by
        // PriorityOrder.
        builder.HasIndex(o => new { o.SourceRouteDestinationId, o.TriggerEvent, o.PriorityOrder });

        builder.Property(o => o.TriggerEvent)
            .HasEnumConversion<Enums.RoutingTriggerEvent>(100);

        builder.Property(o => o.PriorityOrder)
            .IsRequired();

        builder.Property(o => o.ActionApp)
            .HasEnumConversion<Enums.RoutingActionType>(100);

        builder.Property(o => o.ActionAppData)
            .HasMaxLength(1000);

        // WithMany has no navigation on RouteDestination, and deleting a route also deletes its
        // overflow rules.
        builder.HasOne(o => o.SourceRouteDestination)
            .WithMany()
            .HasForeignKey(o => o.SourceRouteDestinationId)
            .IsRequired()
            .OnDelete(DeleteBehavior.Cascade);
    }
}
