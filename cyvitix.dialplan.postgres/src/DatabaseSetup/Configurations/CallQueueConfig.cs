/*
 * Maps the CallQueue entity for Entity Framework Core. It sets the primary key and a unique
 * composite index over Id and TenantCode, and puts length and required limits on the name, ring
 * strategy and announcement columns.
 */
namespace CYVITIX.DialplanPostgres.DatabaseSetup.Configurations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

/// <summary>
/// Configuration for a call queue
/// </summary>
public class CallQueueConfig : IEntityTypeConfiguration<CallQueue>
{
    /// <summary>
    /// Configure the entity of type <see cref="CallQueue"/>.
    /// </summary>
    public void Configure(EntityTypeBuilder<CallQueue> builder)
    {
        builder.HasKey(q => q.Id);

        // Pairs Id with TenantCode so queries that filter on both can use a single index.
        builder.HasIndex(q => new { q.Id, q.TenantCode })
            .IsUnique();

        // --- Base Properties ---

        builder.Property(q => q.Name).IsRequired().HasMaxLength(100);
        // The column is required, and the entity's own ringall default fills it when no value is
        // set.
        builder.Property(q => q.RingStrategy).IsRequired().HasMaxLength(50);
        builder.Property(q => q.MusicOnHoldClass).HasMaxLength(100);

        builder.Property(q => q.EntryAnnouncementAudioPath).HasMaxLength(255);

        // --- Announcement Properties Configuration ---

        builder.Property(q => q.PeriodicCallerAnnouncementFilePath).HasMaxLength(255);
        builder.Property(q => q.PeriodicCallerAnnouncementText).HasMaxLength(1000);

        builder.Property(q => q.ConnectingCallerAnnouncementFilePath).HasMaxLength(255);
        builder.Property(q => q.ConnectingCallerAnnouncementText).HasMaxLength(1000);

    }
}
