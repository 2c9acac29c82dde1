/*
 * EF Core migration that adds a required integer call_duration column to call_records, and drops
 * it on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    public partial class callRecord_duration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of 0 fills existing rows, which a non-nullable column needs on a
            // non-empty table.
            migrationBuilder.AddColumn<int>(
                name: "call_duration",
                table: "call_records",
                type: "integer",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards the stored durations, so reapplying Up restores zeros.
            migrationBuilder.DropColumn(
                name: "call_duration",
                table: "call_records");
        }
    }
}
