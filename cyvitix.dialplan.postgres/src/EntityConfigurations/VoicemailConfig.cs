/*
 * Maps Voicemail for EF Core: key and tenant index, length limits, a database default PIN, and a
 * non-unique lookup index on MailboxExtension. That index is filtered to rows whose is_deleted
 * column is false, so soft-deleted mailboxes are not in it, and the raw filter only works while
 * the column keeps that snake_case name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CYVITIX.DialplanPostgres.BaseEntities;

namespace CYVITIX.DialplanPostgres.EntityConfigurations
{
       public class VoicemailConfig : IEntityTypeConfiguration<Voicemail>
    {
        public void Configure(EntityTypeBuilder<Voicemail> builder)
        {
            // Primary key
            builder.HasKey(vm => vm.Id);
            builder.HasIndex(vm => new { vm.Id, vm.TenantCode }).IsUnique();

            // Properties
            builder.Property(vm => vm.Name).IsRequired().HasMaxLength(100);
            builder.Property(vm => vm.GreetingAudioPath).HasMaxLength(255);
            builder.Property(vm => vm.GreetingText).HasMaxLength(1000);
            // StoragePath is required, unlike the greeting fields, so a mailbox cannot be saved
            // without one.
            builder.Property(vm => vm.StoragePath).IsRequired().HasMaxLength(255);
            builder.Property(vm => vm.EmailNotificationAddresses).HasMaxLength(1000);
            // EF leaves this column out of an insert when VoicemailPin is null, so the database
            // fills in "1234".
            builder.Property(vm => vm.VoicemailPin).HasDefaultValue("1234").HasMaxLength(20);
            builder.Property(vm => vm.MailboxExtension).HasMaxLength(20);

            // Add index for efficient lookup by mailbox extension
            builder.HasIndex(vm => vm.MailboxExtension)
                   .HasDatabaseName("idx_voicemails_mailbox_extension")
                   .HasFilter("is_deleted = false");

        }
    }
}
