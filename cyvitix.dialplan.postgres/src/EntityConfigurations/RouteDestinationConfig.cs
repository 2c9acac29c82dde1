/*
 * Maps RouteDestination and its links for EF Core. Queue and voicemail links are optional and are
 * cleared when their target is deleted. Routing rules are owned and deleted with their
 * destination. Destinations can form a parent-child tree, and the Restrict rule there means a
 * parent that still has children cannot be deleted until they are moved or removed.
 */
using CYVITIX.DialplanPostgres.BaseEntities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace CYVITIX.DialplanPostgres.EntityConfigurations
{
       public class RouteDestinationConfig: IEntityTypeConfiguration<RouteDestination>
    {
        public void Configure(EntityTypeBuilder<RouteDestination> builder)
        {
            // Primary key
            builder.HasKey(rd => rd.Id);
            builder.HasIndex(rd => new { rd.Id, rd.TenantCode }).IsUnique();

            // Properties
            builder.Property(rd => rd.RouteType).IsRequired().HasMaxLength(20);
            builder.Property(rd => rd.Name).IsRequired().HasMaxLength(100);
            builder.Property(rd => rd.RouteCode).HasMaxLength(10);

            // Optional many-to-one link: deleting the call queue sets CallQueueId to null on every
            // destination using it, and the destinations themselves remain.
            builder.HasOne(rd => rd.CallQueue)
                   .WithMany()
                   .HasForeignKey(rd => rd.CallQueueId)
                   .IsRequired(false)
                   .OnDelete(DeleteBehavior.SetNull); 

            // Same pattern as the queue link: deleting the Voicemail row nulls VoicemailConfigId
            // rather than removing the route.
            builder.HasOne(rd => rd.VoicemailConfig)
                   .WithMany()
                   .HasForeignKey(rd => rd.VoicemailConfigId)
                   .IsRequired(false)
                   .OnDelete(DeleteBehavior.SetNull); 

            // RoutingRuleConfig declares this same relationship from the rule side with Cascade as
            // well, so a change to the delete rule or key must be made in both places.
            builder.HasMany(rd => rd.RoutingRules)
                   .WithOne(rr => rr.RouteDestination)
                   .HasForeignKey(rr => rr.RouteDestinationId)
                   .OnDelete(DeleteBehavior.Cascade); 

            // MULTI-LEVEL Hierarchy for Route Destinations
            builder.HasOne(rd => rd.ParentRouteDestination)
                   .WithMany(p => p.ChildrenRouteDestinations)
                   .HasForeignKey(rd => rd.ParentRouteDestinationId)
                   .IsRequired(false)
                   .OnDelete(DeleteBehavior.Restrict); 
        }
    }
}
