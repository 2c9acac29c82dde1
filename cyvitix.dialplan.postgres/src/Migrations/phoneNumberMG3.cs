/*
 * Registers an Entity Framework Core migration for the dialplan database context, identified by a
 * timestamp-prefixed migration id.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using CYVITIX.DialplanPostgres;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20240604121759_phoneNumberMG3")]
    public partial class phoneNumberMG3 : Migration
    {
        /// <summary>
        /// Empty parameterless constructor; EF Core creates migration instances through reflection.
        /// </summary>
        public phoneNumberMG3()
        {
        }
    }
}
