/*
 * Declares an Entity Framework Core migration tied to DialplanDbContext; EF Core orders migrations
 * by the identifier string in its Migration attribute.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20230828083336_callRecord_phoneUserName")]
    public partial class callRecord_phoneUserName : Migration
    {
        /// <summary>
        /// Kept public and parameterless because EF Core creates migration instances through such a
        /// constructor.
        /// </summary>
        public callRecord_phoneUserName()
        {
        }
    }
}
