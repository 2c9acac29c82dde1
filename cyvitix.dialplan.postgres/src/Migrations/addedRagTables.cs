/*
 * Rolls this migration back by dropping the files, file_groups and vector_stores tables, one after
 * another.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    public partial class addedRagTables : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a table also deletes every row stored in it.
            migrationBuilder.DropTable(
                name: "files");

            migrationBuilder.DropTable(
                name: "file_groups");

            migrationBuilder.DropTable(
                name: "vector_stores");
        }
    }
}
