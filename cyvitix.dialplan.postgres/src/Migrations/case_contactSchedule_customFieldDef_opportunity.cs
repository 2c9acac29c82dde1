/*
 * Reverts a PostgreSQL schema change in EF Core's Down step. It drops four tables, renames
 * contact_crm_datas back to contact_crm_data along with its indexes and keys, and restores a
 * nullable jsonb scheduled_calls column on contacts. Keys are dropped before the rename and
 * re-added after it under the singular names.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    public partial class case_contactSchedule_customFieldDef_opportunity : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key is dropped first so it can be recreated under its singular name once
            // the table is renamed.
            migrationBuilder.DropForeignKey(
                name: "fk_contact_crm_datas_contacts_contact_id",
                table: "contact_crm_datas");

            migrationBuilder.DropTable(
                name: "cases");

            migrationBuilder.DropTable(
                name: "contact_schedules");

            migrationBuilder.DropTable(
                name: "custom_fields_definitions");

            migrationBuilder.DropTable(
                name: "opportunities");

            migrationBuilder.DropPrimaryKey(
                name: "pk_contact_crm_datas",
                table: "contact_crm_datas");

            migrationBuilder.RenameTable(
                name: "contact_crm_datas",
                newName: "contact_crm_data");

            // Renaming the table leaves index names unchanged, so each index is renamed here, and
            // the table argument already uses the new name.
            migrationBuilder.RenameIndex(
                name: "ix_contact_crm_datas_id_tenant_code",
                table: "contact_crm_data",
                newName: "ix_contact_crm_data_id_tenant_code");

            migrationBuilder.RenameIndex(
                name: "ix_contact_crm_datas_contact_id",
                table: "contact_crm_data",
                newName: "ix_contact_crm_data_contact_id");

            // The column is nullable, so existing contacts rows receive null.
            migrationBuilder.AddColumn<string>(
                name: "scheduled_calls",
                table: "contacts",
                type: "jsonb",
                nullable: true);

            migrationBuilder.AddPrimaryKey(
                name: "pk_contact_crm_data",
                table: "contact_crm_data",
                column: "id");

            // With cascade, deleting a contact also deletes its contact_crm_data rows.
            migrationBuilder.AddForeignKey(
                name: "fk_contact_crm_data_contacts_contact_id",
                table: "contact_crm_data",
                column: "contact_id",
                principalTable: "contacts",
                principalColumn: "id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
