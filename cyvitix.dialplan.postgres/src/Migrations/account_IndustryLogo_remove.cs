/*
 * Removes the industry and logo_url columns from the accounts table, and re-adds both as nullable
 * text columns when the migration is reverted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    public partial class account_IndustryLogo_remove : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping a column also deletes the values stored in it.
            migrationBuilder.DropColumn("industry", "accounts");

            migrationBuilder.DropColumn("logo_url", "accounts");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing rows get null; values dropped by Up are not
            // restored.
            migrationBuilder.AddColumn<string>( "industry", "accounts", type: "text", nullable: true, defaultValue: null);

            migrationBuilder.AddColumn<string>( "logo_url", "accounts", type: "text", nullable: true, defaultValue: null);
        }
    }
}
