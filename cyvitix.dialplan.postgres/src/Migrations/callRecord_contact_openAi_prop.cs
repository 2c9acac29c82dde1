/*
 * Adds a nullable text column to the contacts table and another to the call_records table, and
 * Down drops both to reverse the schema change.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20230926093101_callRecord_contact_openAi_prop")]
    public partial class callRecord_contact_openAi_prop : Migration
    {
        /// <summary>
        /// Both columns are nullable, so existing rows stay valid and take null without any default
        /// value.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {

            migrationBuilder.AddColumn<string>(
            name: "open_ai_suggestion",
            table: "contacts",
            type: "text",
            nullable: true);


            migrationBuilder.AddColumn<string>(
                name: "open_ai_call_summary",
                table: "call_records",
                type: "text",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards any values stored in them since Up ran.
            migrationBuilder.DropColumn(
                 name: "open_ai_suggestion",
                 table: "contacts");

            migrationBuilder.DropColumn(
                name: "open_ai_call_summary",
                table: "call_records");
        }
    }
}
