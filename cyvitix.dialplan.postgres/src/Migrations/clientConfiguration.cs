/*
 * Entity Framework Core migration that creates the PostgreSQL table `client_configuration` when
 * applied through `Up`, and ties itself to `DialplanDbContext` through the `DbContext` attribute
 * and to its ordering identifier through `Migration`. Within `Up` the table is built first, and
 * then an index is added that refers to two of its columns, so the order of the two calls matters.
 * The table keeps one row per configuration: a text key, many optional flags, integers and
 * strings, several `jsonb` documents, and audit and lock columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20230728090055_clientConfiguration")]
    public partial class clientConfiguration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only four columns are NOT NULL: `id`, `tenant_code`,
            // `password_expiration_period_days` and `is_locked`. None of them gets a database
            // default here, so an insert that leaves any of them out fails. The `jsonb` columns
            // map to `string` on the C# side, but PostgreSQL parses the value on write and rejects
            // text that is not valid JSON. The `character varying(55)` columns (`tenant_code`,
            // `created_by`, `modified_by`) reject longer values, so a 56-character tenant code
            // fails on insert. The `boolean` and `integer` settings are nullable, which means null
            // is a third state beside true/false or any number.
            migrationBuilder.CreateTable(
                name: "client_configuration",
                columns: table => new
                {
                    id = table.Column<string>(type: "text", nullable: false),
                    call_center = table.Column<bool>(type: "boolean", nullable: true),
                    external_translations = table.Column<string>(type: "text", nullable: true),
                    internal_translations = table.Column<string>(type: "text", nullable: true),
                    statistics_settings = table.Column<string>(type: "jsonb", nullable: true),
                    include_in_statistics = table.Column<bool>(type: "boolean", nullable: true),
                    domain_name = table.Column<string>(type: "text", nullable: true),
                    default_language = table.Column<string>(type: "text", nullable: true),
                    hostname = table.Column<string>(type: "text", nullable: true),
                    santiment_debug = table.Column<bool>(type: "boolean", nullable: true),
                    hostname_override = table.Column<bool>(type: "boolean", nullable: true),
                    recording_settings = table.Column<string>(type: "jsonb", nullable: true),
                    active_directory_enabled = table.Column<bool>(type: "boolean", nullable: true),
                    ldap_enabled = table.Column<bool>(type: "boolean", nullable: true),
                    two_factor_authentication = table.Column<bool>(type: "boolean", nullable: true),
                    active_directory_strategy_common = table.Column<string>(type: "jsonb", nullable: true),
                    ldap_strategy_common = table.Column<string>(type: "jsonb", nullable: true),
                    input_hash = table.Column<string>(type: "text", nullable: true),
                    password_expiration = table.Column<bool>(type: "boolean", nullable: true),
                    input_trigger = table.Column<string>(type: "text", nullable: true),
                    input_changed = table.Column<bool>(type: "boolean", nullable: true),
                    input_filtered = table.Column<bool>(type: "boolean", nullable: true),
                    input_variables = table.Column<string>(type: "jsonb", nullable: true),
                    xml_cdr = table.Column<bool>(type: "boolean", nullable: true),
                    cef_version = table.Column<int>(type: "integer", nullable: true),
                    log_format = table.Column<int>(type: "integer", nullable: true),
                    log_params = table.Column<int>(type: "integer", nullable: true),
                    log_variables = table.Column<int>(type: "integer", nullable: true),
                    origin_params = table.Column<int>(type: "integer", nullable: true),
                    input_order_before_trigger = table.Column<string>(type: "text", nullable: true),
                    password_expiration_period_days = table.Column<int>(type: "integer", nullable: false),
                    fec_override = table.Column<bool>(type: "boolean", nullable: true),
                    log_params_brm = table.Column<int>(type: "integer", nullable: true),
                    log_level_override = table.Column<int>(type: "integer", nullable: true),
                    xuid_enabled = table.Column<bool>(type: "boolean", nullable: true),
                    input_variables_order = table.Column<string>(type: "jsonb", nullable: true),
                    media_encryption = table.Column<bool>(type: "boolean", nullable: true),
                    codecs = table.Column<string>(type: "jsonb", nullable: true),
                    transcoding = table.Column<bool>(type: "boolean", nullable: true),
                    music_on_hold = table.Column<string>(type: "text", nullable: true),
                    ring_back = table.Column<string>(type: "text", nullable: true),
                    custom_headers = table.Column<string>(type: "jsonb", nullable: true),
                    custom_variables = table.Column<string>(type: "jsonb", nullable: true),
                    tenant_code = table.Column<string>(type: "character varying(55)", maxLength: 55, nullable: false),
                    created_on = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    created_by = table.Column<string>(type: "character varying(55)", maxLength: 55, nullable: true),
                    modified_on = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    modified_by = table.Column<string>(type: "character varying(55)", maxLength: 55, nullable: true),
                    is_locked = table.Column<bool>(type: "boolean", nullable: false),
                    locked_on = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                },
                constraints: table =>
                {
                    // The key covers `id` alone, so a given `id` can appear only once in the whole
                    // table, even across different `tenant_code` values. PostgreSQL backs the key
                    // with its own unique index on `id`.
                    table.PrimaryKey("pk_client_configuration", x => x.id);
                });

            // This index is not declared unique and puts `id` first, followed by `tenant_code`.
            // Uniqueness of `id` already comes from the primary key, so this index does not add a
            // per-tenant uniqueness rule. It can serve lookups that filter on `id` alone or on
            // `id` and `tenant_code` together. It cannot serve lookups that filter on
            // `tenant_code` alone. It depends on both columns already existing, so it has to run
            // after `CreateTable`.
            migrationBuilder.CreateIndex(
                name: "ix_client_configuration_id_tenant_code",
                table: "client_configuration",
                columns: new[] { "id", "tenant_code" });
        }
    }
}
