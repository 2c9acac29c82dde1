/*
 * Undoes this migration's schema changes: drops the notes table, renames licenses back to license
 * with its old index and primary key names, and restores a nullable jsonb note column on
 * call_records.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using NpgsqlTypes;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    public partial class note : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "notes");

            // The key is dropped before the rename and re-added after it, so it ends up named
            // pk_license again.
            migrationBuilder.DropPrimaryKey(
                name: "pk_licenses",
                table: "licenses");

            migrationBuilder.RenameTable(
                name: "licenses",
                newName: "license");

            migrationBuilder.RenameIndex(
                name: "ix_licenses_id_tenant_code",
                table: "license",
                newName: "ix_license_id_tenant_code");

            // The restored column has no default, so it is null in every existing row.
            migrationBuilder.AddColumn<string>(
                name: "note",
                table: "call_records",
                type: "jsonb",
                nullable: true);

            migrationBuilder.AddPrimaryKey(
                name: "pk_license",
                table: "license",
                column: "id");
        }
    }
}
