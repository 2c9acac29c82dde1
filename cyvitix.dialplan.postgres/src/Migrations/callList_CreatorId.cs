/*
 * Adds a nullable text column creator_id to the call_list table through EF Core's migration
 * runner, which applies Up when migrating forward and Down when rolling back, in the order given
 * by the Migration attribute's identifier.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using CYVITIX.DialplanPostgres.Models;
using CYVITIX.DialplanPostgres.DAO;
using CYVITIX.DialplanPostgres.Library;
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20230925124539_callList_CreatorId")]
    public partial class callList_CreatorId : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing call_list rows simply get null and no default value is needed.
            migrationBuilder.AddColumn<string>(
                name: "creator_id",
                table: "call_list",
                type: "text",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up exactly, and any creator ids stored in the column are lost.
            migrationBuilder.DropColumn(
                name: "creator_id",
                table: "call_list");
        }
    }
}
