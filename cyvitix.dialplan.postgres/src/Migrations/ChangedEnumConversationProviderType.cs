/*
 * Switches the provider_type column of vector_stores between integer and text storage, with Up
 * changing it to text and Down restoring integer, both keeping it non-nullable.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using CYVITIX.DialplanPostgres;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20250515211025_ChangedEnumConversationProviderType")]
    public partial class ChangedEnumConversationProviderType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only the column type changes here: no step rewrites stored numbers into other text,
            // so existing rows keep their integer values as digit strings.
            migrationBuilder.AlterColumn<string>(
                name: "provider_type",
                table: "vector_stores",
                type: "text",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "integer");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up, so any stored text that does not parse as an integer cannot be
            // converted back.
            migrationBuilder.AlterColumn<int>(
                name: "provider_type",
                table: "vector_stores",
                type: "integer",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "text");
        }
    }
}
