/*
 * Rolls back this Entity Framework Core migration by dropping the sharing_requests table from the
 * PostgreSQL database.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    public partial class sharingRequest : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also deletes any rows it holds, so running this rollback loses
            // that data.
            migrationBuilder.DropTable(
                name: "sharing_requests");
        }
    }
}
