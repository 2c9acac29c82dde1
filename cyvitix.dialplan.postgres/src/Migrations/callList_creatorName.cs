/*
 * Entity Framework Core migration that adds an optional text column for a creator name to the
 * call_list table, and removes it again when rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using CYVITIX.DialplanPostgres.Migrations;

namespace CYVITIX.DialplanPostgres.Migrations
{
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20230926063422_callList_creatorName")]
    public partial class callList_creatorName : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the column needs no default, so existing rows simply get null.
            migrationBuilder.AddColumn<string>(
                name: "creator_name",
                table: "call_list",
                type: "text",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back drops the column along with any names already stored in it.
            migrationBuilder.DropColumn(
                name: "creator_name",
                table: "call_list");
        }
    }
}
