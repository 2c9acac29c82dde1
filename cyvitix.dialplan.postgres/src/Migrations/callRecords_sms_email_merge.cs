/*
 * Adds five nullable columns to the call_records table: message and subject as text, and
 * recipients, recipients_cc and recipients_bcc as jsonb. Down drops the same five columns, so
 * applying and then reverting leaves the table's columns as they were.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using CYVITIX.DialplanPostgres;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20231026092636_callRecords_sms_email_merge")]
    public partial class callRecords_sms_email_merge : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, existing rows get NULL, so it can be added without a
            // default value.
            migrationBuilder.AddColumn<string>(
                name: "message",
                table: "call_records",
                type: "text",
                nullable: true);

            // The column is PostgreSQL jsonb but mapped to string, so the application supplies the
            // JSON text and PostgreSQL rejects text that is not valid JSON.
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

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards any values it holds, and running Up again recreates it
            // empty.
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
    }
}
