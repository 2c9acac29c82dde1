/*
 * Maps RoutingRule for EF Core. Each rule must belong to a RouteDestination and is deleted with
 * it, and an index on destination and PriorityOrder serves reading a destination's rules in order.
 * The action and the success and failure events are stored as enum names.
 */
using CYVITIX.DialplanPostgres.Enums;
using CYVITIX.DialplanPostgres.Extensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CYVITIX.DialplanPostgres.BaseEntities;

namespace CYVITIX.DialplanPostgres.EntityConfigurations
{
    public class RoutingRuleConfig : IEntityTypeConfiguration<RoutingRule>
    {
        public void Configure(EntityTypeBuilder<RoutingRule> builder)
        {
            // Primary key
            builder.HasKey(r => r.Id);
            // The Id and TenantCode pair is unique whenever Id is, because Id is the key.
            builder.HasIndex(r => new { r.Id, r.TenantCode }).IsUnique();

            // Composite index for efficient rule ordering
            builder.HasIndex(r => new { r.RouteDestinationId, r.PriorityOrder });

            // Properties
            builder.Property(r => r.PriorityOrder).IsRequired();
            builder.Property(r => r.Description).HasMaxLength(255);

            // ENUM CONVERSIONS
            builder.Property(r => r.ActionApp).HasEnumConversion<RoutingActionType>(100);
            // ActionAppData is free text up to 1000 characters, stored beside ActionApp without
            // any conversion.
            builder.Property(r => r.ActionAppData).HasMaxLength(1000);

            // Stored by member name and read back with Enum.Parse, which matches case exactly, so
            // renaming a RoutingTriggerEvent member makes existing rows holding the old name throw
            // on load.
            builder.Property(r => r.OnActionSuccessTriggerEvent).HasEnumConversion<RoutingTriggerEvent>(100);
            builder.Property(r => r.OnActionFailureTriggerEvent).HasEnumConversion<RoutingTriggerEvent>(100);

            // Relationships
            builder.HasOne(r => r.RouteDestination)
                   .WithMany(rd => rd.RoutingRules)
                   .HasForeignKey(r => r.RouteDestinationId)
                   .IsRequired()
                   .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
