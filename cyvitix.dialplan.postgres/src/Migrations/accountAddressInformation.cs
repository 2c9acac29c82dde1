/*
 * Adds a nullable jsonb address_information column to the accounts table and removes it again on
 * rollback, so Up and Down mirror each other.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20230801095257_accountAddressInformation")]
    public partial class accountAddressInformation : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing account rows stay valid with no default value.
            migrationBuilder.AddColumn<string>(
                name: "address_information",
                table: "accounts",
                type: "jsonb",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column deletes any address data already stored in it, so rolling back
            // loses that data.
            migrationBuilder.DropColumn(
                name: "address_information",
                table: "accounts");
        }
    }
}
