/*
 * Adds a unique index on contacts.remote_id, and drops it again when the migration is rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20240207110132_ContactRemoteId_Unique")]
    public partial class ContactRemoteId_Unique : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Precondition: existing rows must not share a remote_id, or index creation fails;
            // PostgreSQL still allows several rows whose remote_id is NULL.
            migrationBuilder.CreateIndex(
                name: "ix_contacts_remote_id",
                table: "contacts",
                column: "remote_id",
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Uses the same index name as Up so rollback removes exactly that index.
            migrationBuilder.DropIndex(
                name: "ix_contacts_remote_id",
                table: "contacts");
        }
    }
}
