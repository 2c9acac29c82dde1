using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using CYVITIX.DialplanPostgres;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <summary>
    /// Adds nullable jsonb column ai_settings to tenant_settings; nullable lets existing rows stay
    /// valid without a default. Down drops the column, so any stored AI settings are lost on
    /// rollback.
    /// </summary>
    public partial class tenatCallSettings_AiSettings : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Add ai settings column to tenant_settings table
            migrationBuilder.AddColumn<string>(table: "tenant_settings", name: "ai_settings", type: "jsonb", nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drop ai settings column from tenant_settings table
            migrationBuilder.DropColumn(table: "tenant_settings", name: "ai_settings");
        }
    }
}
