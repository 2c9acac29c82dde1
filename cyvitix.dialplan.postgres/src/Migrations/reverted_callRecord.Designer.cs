using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using CYVITIX.DialplanPostgres;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20231027082236_reverted_callRecord")]
    public partial class reverted_callRecord : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "message",
                table: "call_records");

            migrationBuilder.DropColumn(
                name: "recipients",
                table: "call_records");

            migrationBuilder.DropColumn(
                name: "recipients_bcc",
                table: "call_records");

            migrationBuilder.DropColumn(
                name: "recipients_cc",
                table: "call_records");

            migrationBuilder.DropColumn(
                name: "subject",
                table: "call_records");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "message",
                table: "call_records",
                type: "text",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "recipients",
                table: "call_records",
                type: "jsonb",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "recipients_bcc",
                table: "call_records",
                type: "jsonb",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "recipients_cc",
                table: "call_records",
                type: "jsonb",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "subject",
                table: "call_records",
                type: "text",
                nullable: true);
        }
    }
}
