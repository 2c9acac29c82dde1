/*
 * Adds a nullable jsonb column named contacts_switch to the call_records table, and Down drops it
 * again so that the migration can be rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations;

/// <inheritdoc />
[DbContext(typeof(DialplanDbContext))]
[Migration("20230828080741_callRecord_contactSwitch")]
public partial class callRecord_contactSwitch : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Nullable, so existing rows simply hold NULL and need no default; the string CLR type is
        // stored as PostgreSQL jsonb.
        migrationBuilder.AddColumn<string>(
            name: "contacts_switch",
            table: "call_records",
            type: "jsonb",
            nullable: true);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Rolling back discards whatever JSON the column held, since dropping it keeps no copy.
        migrationBuilder.DropColumn(
            name: "contacts_switch",
            table: "call_records");
    }
}
