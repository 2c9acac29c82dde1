/*
 * Rolls back an Entity Framework Core schema migration by dropping the next_steps and questions
 * tables, together with every row they hold.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace CYVITIX.Service.Datastore.Postgres.Migrations
{
    /// <inheritdoc />
    public partial class NextStepQuestionTableAdded : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Plain DropTable emits no IF EXISTS, so rollback fails if either table is already
            // absent.
            migrationBuilder.DropTable(
                name: "next_steps");

            migrationBuilder.DropTable(
                name: "questions");
        }
    }
}
