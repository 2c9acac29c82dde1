/*
 * EF Core migration that adds a required integer capture_limit column to bookmark_templates on Up
 * and removes it on Down.
 */
namespace CYVITIX.DialplanPostgres.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using CYVITIX.DialplanPostgres.Migrations;
    using CYVITIX.Framework.Dialplan.Models;
    using CYVITIX.ServiceStartupBase.DialplanCommon;
    using NpgsqlTypes;

    [DbContext(typeof(DialplanDbContext))]
    [Migration("20241115104442_bookmarkTemplate_captureLimit")]
    public partial class bookmarkTemplate_captureLimit : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of 1 fills existing rows, which lets the NOT NULL column be added to a
            // table that already holds data.
            migrationBuilder.AddColumn<int>("capture_limit", "bookmark_templates", type: "integer", nullable: false, defaultValue: 1);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Stored limits are lost, and reapplying Up resets every row to 1.
            migrationBuilder.DropColumn("capture_limit", "bookmark_templates");
        }
    }
}
