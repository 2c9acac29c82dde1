/*
 * An Entity Framework Core migration that adds a nullable jsonb column named custom_field to the
 * accounts table when applied, and drops it again when rolled back.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using CYVITIX.DialplanPostgres;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    public partial class accountCustomFields : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, existing account rows get null and need no default
            // value.
            migrationBuilder.AddColumn<string>(
                name: "custom_field",
                table: "accounts",
                type: "jsonb",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back removes the column together with any values stored in it.
            migrationBuilder.DropColumn(
                name: "custom_field",
                table: "accounts");
        }
    }
}
