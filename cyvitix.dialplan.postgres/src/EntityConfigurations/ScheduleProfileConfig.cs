/*
 * Maps ScheduleProfile for EF Core. Its Holidays and BusinessHours lists are stored whole as jsonb
 * through HasJsonbClassConversion, which serializes with System.Text.Json. It compares values by
 * their JSON text, so editing one item inside a list marks the column as changed.
 */
using CYVITIX.DialplanPostgres.DomainModels;
using CYVITIX.DialplanPostgres.Extensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using CYVITIX.DialplanPostgres.BaseEntities;

namespace CYVITIX.DialplanPostgres.EntityConfigurations
{
    public class ScheduleProfileConfig : IEntityTypeConfiguration<ScheduleProfile>
    {
        public void Configure(EntityTypeBuilder<ScheduleProfile> builder)
        {
            // Primary key
            builder.HasKey(s => s.Id);
            builder.HasIndex(s => new { s.Id, s.TenantCode }).IsUnique();

            // Properties
            builder.Property(s => s.Name).IsRequired().HasMaxLength(100);

            // Configure JSONB columns
            builder.Property(s => s.Holidays)
                   .HasJsonbClassConversion<List<Holiday>>();

            // BusinessHours is explicitly optional, so a profile can be saved with no business
            // hours at all.
            builder.Property(s => s.BusinessHours)
                   .IsRequired(false)
                   .HasJsonbClassConversion<List<BusinessHour>>();
        }
    }
}
