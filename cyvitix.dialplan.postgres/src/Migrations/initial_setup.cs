/*
 * Reverts this EF Core migration's schema by dropping each table it lists, one DropTable call per
 * table. EF Core runs Down when the database is rolled back past this migration, and the drops run
 * in the order written.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    public partial class initial_setup : Migration
    {
        /// <summary>
        /// Dropping all seventeen tables removes their rows along with them, so a rollback through
        /// here loses that data.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "call_event_interactions");

            migrationBuilder.DropTable(
                name: "call_event_outcomes");

            migrationBuilder.DropTable(
                name: "call_records");

            migrationBuilder.DropTable(
                name: "contacts");

            migrationBuilder.DropTable(
                name: "hunt_group_members");

            migrationBuilder.DropTable(
                name: "team_bookmark_templates");

            migrationBuilder.DropTable(
                name: "team_documents");

            migrationBuilder.DropTable(
                name: "team_members");

            migrationBuilder.DropTable(
                name: "team_scripts");

            migrationBuilder.DropTable(
                name: "team_voicemails");

            // PostgreSQL rejects a plain DROP TABLE on a table that another table's foreign key
            // still references, so call_events comes after the tables that may point at it; moving
            // a drop earlier can make the rollback fail.
            migrationBuilder.DropTable(
                name: "call_events");

            migrationBuilder.DropTable(
                name: "accounts");

            migrationBuilder.DropTable(
                name: "team_hunt_groups");

            migrationBuilder.DropTable(
                name: "bookmark_templates");

            migrationBuilder.DropTable(
                name: "campaigns");

            migrationBuilder.DropTable(
                name: "users");

            // teams goes last, after every team_ table above has been dropped.
            migrationBuilder.DropTable(
                name: "teams");
        }
    }
}
