using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20230724130756_emailTemplate")]
    public partial class emailTemplate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "email_templates",
                columns: table => new
                {
                    id = table.Column<string>(type: "text", nullable: false),
                    tenant_code = table.Column<string>(type: "text", nullable: true),
                    tmp_subject = table.Column<string>(type: "text", nullable: true),
                    tmp_email = table.Column<string>(type: "text", nullable: true),
                    tmp_insert = table.Column<string>(type: "character varying(55)", maxLength: 55, nullable: false),
                    insert_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    tmp_update = table.Column<string>(type: "character varying(55)", maxLength: 55, nullable: true),
                    update_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    tmp_delete = table.Column<string>(type: "character varying(55)", maxLength: 55, nullable: true),
                    tmp_active = table.Column<bool>(type: "boolean", nullable: false),
                    delete_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_email_templates", x => x.id);
                });

            migrationBuilder.CreateIndex(
                name: "ix_email_templates_id_tenant_code",
                table: "email_templates",
                columns: new[] { "id", "tenant_code" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "email_templates");
        }
    }
}
