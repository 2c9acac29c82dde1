/*
 * Rolls back a schema migration by dropping the clients and contact_crm_data tables through Entity
 * Framework Core's migration builder when the Down step runs.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using CYVITIX.DialplanPostgres;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    public partial class client_contactCRMData : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Operations run in the order they are added, so clients is removed first.
            migrationBuilder.DropTable(
                name: "clients");

            // Dropping the table also discards every stored row, so rolling back loses this data.
            migrationBuilder.DropTable(
                name: "contact_crm_data");
        }
    }
}
