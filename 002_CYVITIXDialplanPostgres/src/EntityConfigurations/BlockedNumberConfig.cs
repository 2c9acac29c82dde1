using CYVITIX.DialplanPostgres.DomainModels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace CYVITIX.DialplanPostgres.EntityConfigurations
{
    /// <summary>
    /// No configuration beyond EF Core conventions is applied for this entity.
    /// </summary>
    public class BlockedNumberConfig : IEntityTypeConfiguration<BlockedNumber>
    {
    }
}
