/*
 * Gives each call record an optional link to an account: Up adds a nullable account_id text column
 * to call_records, indexes it and ties it by foreign key to accounts.id, and Down removes them in
 * reverse order.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    public partial class Addaccountlookuptocallrecord : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows already in call_records stay valid with no account value.
            migrationBuilder.AddColumn<string>(
                name: "account_id",
                table: "call_records",
                type: "text",
                nullable: true);

            // The index keeps lookups of call records by account fast.
            migrationBuilder.CreateIndex(
                name: "ix_call_records_account_id",
                table: "call_records",
                column: "account_id");

            // The foreign key can only be added once the column exists, so it comes last.
            migrationBuilder.AddForeignKey(
                name: "fk_call_records_accounts_account_id",
                table: "call_records",
                column: "account_id",
                principalTable: "accounts",
                principalColumn: "id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The key is dropped first because it depends on the column.
            migrationBuilder.DropForeignKey(
                name: "fk_call_records_accounts_account_id",
                table: "call_records");

            migrationBuilder.DropIndex(
                name: "ix_call_records_account_id",
                table: "call_records");

            // The column goes last, once nothing refers to it.
            migrationBuilder.DropColumn(
                name: "account_id",
                table: "call_records");
        }
    }
}
