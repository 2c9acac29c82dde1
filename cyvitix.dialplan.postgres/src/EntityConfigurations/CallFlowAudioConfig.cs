/*
 * Maps CallFlowAudio for EF Core. Id is the key and is indexed uniquely together with TenantCode.
 * AudioType is stored by enum name through HasEnumConversion, and the text fields get length
 * limits.
 */
using CYVITIX.DialplanPostgres.Enums;
using CYVITIX.DialplanPostgres.Extensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CYVITIX.DialplanPostgres.BaseEntities;

namespace CYVITIX.DialplanPostgres.EntityConfigurations
{
    public class CallFlowAudioConfig : IEntityTypeConfiguration<CallFlowAudio>
    {
        public void Configure(EntityTypeBuilder<CallFlowAudio> builder)
        {
            // Primary key
            builder.HasKey(cfa => cfa.Id);
            // Since Id alone is already the key, the pair with TenantCode is unique whenever Id
            // is, so this constraint never rejects a row the key accepts; it adds an index over
            // both columns.
            builder.HasIndex(cfa => new { cfa.Id, cfa.TenantCode }).IsUnique();

            // Enum properties
            builder.Property(cfa => cfa.AudioType)
                   .HasEnumConversion<CallFlowAudioType>(50)
                   .IsRequired();

            // Other properties
            builder.Property(cfa => cfa.PriorityOrder).IsRequired();
            // Name is the only required text field; AudioFilePath, TextToSpeech and Description
            // may be null but are capped in length.
            builder.Property(cfa => cfa.Name).IsRequired().HasMaxLength(100);
            builder.Property(cfa => cfa.AudioFilePath).HasMaxLength(255);
            builder.Property(cfa => cfa.TextToSpeech).HasMaxLength(2000);
            builder.Property(cfa => cfa.Description).HasMaxLength(255);
        }
    }
}
