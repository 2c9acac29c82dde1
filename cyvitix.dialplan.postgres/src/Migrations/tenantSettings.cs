/*
 * Reverses this Entity Framework Core migration on rollback by dropping the tenant_settings table.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    public partial class tenantSettings : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes every row it holds, so rolling back loses all stored
            // tenant settings.
            migrationBuilder.DropTable(
                name: "tenant_settings");
        }
    }
}
