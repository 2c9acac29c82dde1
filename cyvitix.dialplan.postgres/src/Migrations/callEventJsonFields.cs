/*
 * Restructures the Postgres schema for call events: drops the two separate interaction and outcome
 * tables, then adds interactions and outcomes as jsonb columns on call_events.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20240102093550_callEventJsonFields")]
    public partial class callEventJsonFields : Migration
    {   
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "call_event_interactions");

            migrationBuilder.DropTable(
                name: "call_event_outcomes");
            
            // Nullable, so rows already in call_events receive null here and need no default
            // value.
            migrationBuilder.AddColumn<string>(
                name: "interactions",
                table: "call_events",
                type: "jsonb",
                nullable: true);

            // Mapped as a string property but stored as jsonb, so Postgres checks that written
            // values are valid JSON.
            migrationBuilder.AddColumn<string>(
                name: "outcomes",
                table: "call_events",
                type: "jsonb",
                nullable: true);
        }
    }    
}
