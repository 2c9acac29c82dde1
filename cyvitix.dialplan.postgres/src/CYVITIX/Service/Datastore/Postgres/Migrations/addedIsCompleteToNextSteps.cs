/*
 * Changes the next_steps table schema in place. Up renames two columns and adds a required
 * completion flag, and Down undoes those steps in reverse order, so a rollback restores the
 * earlier shape.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using CYVITIX.DialplanPostgres;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace CYVITIX.Service.Datastore.Postgres.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20250724071111_addedIsCompleteToNextSteps")]
    public partial class addedIsCompleteToNextSteps : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Renaming, rather than dropping and re-adding, keeps the existing values in these
            // columns.
            migrationBuilder.RenameColumn(
                name: "s_object",
                table: "next_steps",
                newName: "s_object_type");

            migrationBuilder.RenameColumn(
                name: "record_id",
                table: "next_steps",
                newName: "s_object_id");

            // The false default fills every existing row, which lets the NOT NULL constraint apply
            // to a table that already holds data.
            migrationBuilder.AddColumn<bool>(
                name: "is_completed",
                table: "next_steps",
                type: "boolean",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column first mirrors Up in reverse, and any stored completion values
            // are lost.
            migrationBuilder.DropColumn(
                name: "is_completed",
                table: "next_steps");

            migrationBuilder.RenameColumn(
                name: "s_object_type",
                table: "next_steps",
                newName: "s_object");

            migrationBuilder.RenameColumn(
                name: "s_object_id",
                table: "next_steps",
                newName: "record_id");
        }
    }
}
