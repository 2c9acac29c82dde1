/*
 * Adds an indexed foreign key from call_events.contact_id to contacts.id, and removes it again on
 * rollback. Up creates the index first and then the constraint, and Down undoes both in reverse
 * order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using CYVITIX.DialplanPostgres.Models;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20230828093316_callEvent_contactRelation")]
    public partial class callEvent_contactRelation : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // PostgreSQL does not index a referencing column by itself, so this index serves
            // lookups and joins of call events by contact.
            migrationBuilder.CreateIndex(
                name: "ix_call_events_contact_id",
                table: "call_events",
                column: "contact_id");

            migrationBuilder.AddForeignKey(
                name: "fk_call_events_contacts_contact_id",
                table: "call_events",
                column: "contact_id",
                principalTable: "contacts",
                principalColumn: "id");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint goes before its index so that teardown exactly mirrors Up.
            migrationBuilder.DropForeignKey(
                name: "fk_call_events_contacts_contact_id",
                table: "call_events");

            migrationBuilder.DropIndex(
                name: "ix_call_events_contact_id",
                table: "call_events");
        }
    }
}
