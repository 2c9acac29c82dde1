/*
 * Adds two nullable columns to the call_records table when applied and drops them when rolled
 * back, so Down undoes Up.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using CYVITIX.DialplanPostgres;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    public partial class callFlow_newColumn : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Mapped as a string in .NET but stored as PostgreSQL jsonb; nullable, so existing
            // rows need no value.
            migrationBuilder.AddColumn<string>(
                name: "call_flow",
                table: "call_records",
                type: "jsonb",
                nullable: true);

            // Plain text, also nullable for existing rows.
            migrationBuilder.AddColumn<string>(
                name: "called_via",
                table: "call_records",
                type: "text",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards whatever data it held.
            migrationBuilder.DropColumn(
                name: "call_flow",
                table: "call_records");

            migrationBuilder.DropColumn(
                name: "called_via",
                table: "call_records");
        }
    }
}
