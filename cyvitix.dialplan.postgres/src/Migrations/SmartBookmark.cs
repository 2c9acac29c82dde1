/*
 * Schema migration for DialplanDbContext that adds a nullable jsonb column, additional_setting, to
 * bookmark_templates and drops it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using CYVITIX.DialplanPostgres;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20250320115316_SmartBookmark")]
    public partial class SmartBookmark : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows need no default value; PostgreSQL rejects text that is
            // not valid JSON in a jsonb column.
            migrationBuilder.AddColumn<string>(
                name: "additional_setting",
                table: "bookmark_templates",
                type: "jsonb",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up, and any data stored in the column is lost.
            migrationBuilder.DropColumn(
                name: "additional_setting",
                table: "bookmark_templates");
        }
    }
}
