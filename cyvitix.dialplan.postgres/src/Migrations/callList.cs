/*
 * Creates and removes the PostgreSQL "call_list" table through an Entity Framework Core migration.
 * Up builds the table with its primary key, then adds a two-column index. Down reverses Up by
 * dropping the table.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20230727064739_callList")]
    public partial class callList : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The jsonb columns tenant, response_target and raw_data may be null but default to an
            // empty JSON array "[]" when an insert omits them. tenant_code and is_active are the
            // only non-null columns besides id, and neither has a default, so every insert must
            // supply both.
            migrationBuilder.CreateTable(
                name: "call_list",
                columns: table => new
                {
                    id = table.Column<string>(type: "text", nullable: false),
                    from_extension = table.Column<string>(type: "text", nullable: true),
                    to_extension = table.Column<string>(type: "text", nullable: true),
                    answered = table.Column<bool>(type: "boolean", nullable: true),
                    tenant = table.Column<string>(type: "jsonb", nullable: true, defaultValue: "[]"),
                    response_target = table.Column<string>(type: "jsonb", nullable: true, defaultValue: "[]"),
                    raw_data = table.Column<string>(type: "jsonb", nullable: true, defaultValue: "[]"),
                    tenant_code = table.Column<string>(type: "character varying(55)", maxLength: 55, nullable: false),
                    created_d = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    created_by_user_code = table.Column<string>(type: "character varying(55)", maxLength: 55, nullable: true),
                    updated_d = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    updated_by_user_code = table.Column<string>(type: "character varying(55)", maxLength: 55, nullable: true),
                    is_active = table.Column<bool>(type: "boolean", nullable: false),
                    deleted_d = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the text column id, so each call_list row needs a distinct,
                    // non-null id string.
                    table.PrimaryKey("pk_call_list", x => x.id);
                });

            // The index covers id first and tenant_code second, so it serves lookups that filter
            // on id, or on id and tenant_code together.
            migrationBuilder.CreateIndex(
                name: "ix_call_list_id_tenant_code",
                table: "call_list",
                columns: new[] { "id", "tenant_code" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // In PostgreSQL, dropping the table also removes its primary key and the index created
            // in Up.
            migrationBuilder.DropTable(
                name: "call_list");
        }
    }
}
