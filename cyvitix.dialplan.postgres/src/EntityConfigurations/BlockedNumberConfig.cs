using CYVITIX.DialplanPostgres.DomainModels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CYVITIX.DialplanPostgres.EntityConfigurations
{
    /// <summary>
    /// Maps the tenant's blocked-number record; the numbers are a PostgreSQL text array.
    /// </summary>
    public class BlockedNumberConfig : IEntityTypeConfiguration<BlockedNumber>
    {
        public void Configure(EntityTypeBuilder<BlockedNumber> builder)
        {
            // Primary key
            builder.HasKey(bn => bn.Id);
            builder.HasIndex(bn => new { bn.Id, bn.TenantCode }).IsUnique();

            // Properties
            builder.Property(bn => bn.Numbers).HasColumnType("text[]");
        }
    }
}
