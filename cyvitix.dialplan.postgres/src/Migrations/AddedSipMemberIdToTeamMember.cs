/*
 * Adds a nullable text column sip_member_id to the team_members table on upgrade and drops it on
 * downgrade; EF Core runs Up and Down in order of the migration id's timestamp prefix.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20250120112820_AddedSipMemberIdToTeamMember")]
    public partial class AddedSipMemberIdToTeamMember : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows receive null and need no default value.
            migrationBuilder.AddColumn<string>(
                name: "sip_member_id",
                table: "team_members",
                type: "text",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any stored sip_member_id values, so reverting loses
            // that data.
            migrationBuilder.DropColumn(
                name: "sip_member_id",
                table: "team_members");
        }
    }
}
