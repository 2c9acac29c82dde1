/*
 * Rolls back a schema migration: Down drops six tables in turn through the MigrationBuilder, so
 * reverting it with EF Core deletes those tables and every row in them.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace CYVITIX.DialplanPostgres.Migrations;

[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "IdentifierTypo")]
public partial class analyticalmodels : Migration
{
    /// <summary>
    /// EF Core runs this when the database is migrated back past this migration; the DropTable
    /// operations are applied in the order written.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropTable(
            name: "analysed_bookmarks");

        migrationBuilder.DropTable(
            name: "daily_user_insights");

        migrationBuilder.DropTable(
            name: "insights");

        migrationBuilder.DropTable(
            name: "trending_bookmarks");

        migrationBuilder.DropTable(
            name: "user_statuses");

        migrationBuilder.DropTable(
            name: "bookmarks");
    }
}
