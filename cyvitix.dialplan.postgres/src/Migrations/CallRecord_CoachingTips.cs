/*
 * Schema migration: applying it adds a nullable jsonb coaching_tips column to call_records, and
 * reverting drops it again.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace CYVITIX.DialplanPostgres.Migrations;

/// <inheritdoc />
public partial class CallRecord_CoachingTips : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Nullable, so existing rows need no default value.
        migrationBuilder.AddColumn<string>(
            name: "coaching_tips",
            table: "call_records",
            type: "jsonb",
            nullable: true);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Reverting discards any JSON stored in this column.
        migrationBuilder.DropColumn(
            name: "coaching_tips",
            table: "call_records");
    }
}
