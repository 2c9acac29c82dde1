/*
 * Renames one JSON text column and adds four required JSON text columns to the
 * analytic_user_settings table in the public_data schema, and describes the model as it stands
 * once that change is applied. Up performs the change, and Down undoes it in reverse order,
 * renaming back only after the added columns are dropped. BuildTargetModel gives two entity
 * shapes, and both are mapped to analytic_user_settings.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace CYVITIX.DialplanPostgres.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DialplanDbContext))]
    [Migration("20231124125205_analytic-bookmark-remove")]
    public partial class analyticbookmarkremove : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A rename keeps every stored value, so data held under the old filter column is read
            // under the new name with no conversion; dropping and re-adding the column would empty
            // it.
            migrationBuilder.RenameColumn(
                name: "vo_analytic_filter_json",
                schema: "public_data",
                table: "analytic_user_settings",
                newName: "vo_resizable_row_json"
            );

            // Marking the column NOT NULL with an empty-string default fills existing rows with
            // "", which lets the column be added to a table that already holds rows. The next
            // three columns follow the same pattern.
            migrationBuilder.AddColumn<string>(
                name: "vo_analytic_account_group_json",
                schema: "public_data",
                table: "analytic_user_settings",
                type: "text",
                nullable: false,
                defaultValue: ""
            );

            migrationBuilder.AddColumn<string>(
                name: "vo_analytic_account_json",
                schema: "public_data",
                table: "analytic_user_settings",
                type: "text",
                nullable: false,
                defaultValue: ""
            );

            migrationBuilder.AddColumn<string>(
                name: "vo_analytic_direction_json",
                schema: "public_data",
                table: "analytic_user_settings",
                type: "text",
                nullable: false,
                defaultValue: ""
            );

            migrationBuilder.AddColumn<string>(
                name: "vo_analytic_number_json",
                schema: "public_data",
                table: "analytic_user_settings",
                type: "text",
                nullable: false,
                defaultValue: ""
            );
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back drops the four added columns first, so any values written to them are
            // lost; Down is not lossless.
            migrationBuilder.DropColumn(
                name: "vo_analytic_account_group_json",
                schema: "public_data",
                table: "analytic_user_settings"
            );

            migrationBuilder.DropColumn(
                name: "vo_analytic_account_json",
                schema: "public_data",
                table: "analytic_user_settings"
            );

            migrationBuilder.DropColumn(
                name: "vo_analytic_direction_json",
                schema: "public_data",
                table: "analytic_user_settings"
            );

            migrationBuilder.DropColumn(
                name: "vo_analytic_number_json",
                schema: "public_data",
                table: "analytic_user_settings"
            );

            // The rename comes last and restores the original column name, carrying over whatever
            // was stored under the new name.
            migrationBuilder.RenameColumn(
                name: "vo_resizable_row_json",
                schema: "public_data",
                table: "analytic_user_settings",
                newName: "vo_analytic_filter_json"
            );
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // The default schema is public_data, so the null schema passed to ToTable below
            // resolves to it. Two ICU collations are declared by name. The 63-character identifier
            // limit matches PostgreSQL's limit, so longer generated names are shortened to fit.
            modelBuilder
                .HasDefaultSchema("public_data")
                .HasAnnotation("Npgsql:CollationDefinition:case_insensitive", "tr-x-icu,tr-x-icu,icu,False")
                .HasAnnotation("Npgsql:CollationDefinition:multinumeric", "en-u-kn-true-x-icu,en-u-kn-true-x-icu,icu,False")
                .HasAnnotation("ProductVersion", "8.0.0-rc.2.23479.6")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // Long keys become PostgreSQL identity columns generated by default, which still
            // accept an explicit value on insert.
            NpgsqlModelBuilderExtensions.UseIdentityByDefaultColumns(modelBuilder);

            // Every string property here is IsRequired, matching the NOT NULL columns created in
            // Up.
            modelBuilder.Entity("CYVITIX_Shared_EF_Models.AnalyticBookmark.AnalyticBookmarkEntity", b =>
                {
                    // The key is generated on insert, so new entities leave object_id unset and
                    // the database assigns it.
                    b.Property<long>("object_id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<long>("object_id"));

                    b.Property<string>("vo_analytic_account_group_json")
                        .IsRequired()
                        .HasColumnType("text");

                    b.Property<string>("vo_analytic_account_json")
                        .IsRequired()
                        .HasColumnType("text");

                    b.Property<string>("vo_analytic_direction_json")
                        .IsRequired()
                        .HasColumnType("text");

                    b.Property<string>("vo_analytic_number_json")
                        .IsRequired()
                        .HasColumnType("text");

                    // vo_bookmark_id and vo_created_at are plain bigint columns with no value
                    // generation, so the caller must supply both; vo_created_at is a number, not a
                    // timestamp type.
                    b.Property<long>("vo_bookmark_id")
                        .HasColumnType("bigint");

                    b.Property<long>("vo_created_at")
                        .HasColumnType("bigint");

                    b.Property<string>("vo_user_id")
                        .IsRequired()
                        .HasColumnType("text");

                    b.HasKey("object_id");

                    // The (string)null schema means the default public_data schema is used.
                    b.ToTable("analytic_user_settings", (string)null);
                });

            // This entity's key property is ObjectId, whereas the bookmark shape uses object_id,
            // yet both map to the same table.
            modelBuilder.Entity("CYVITIX_Shared_EF_Models.AnalyticUserSetting.AnalyticUserSettingEntity", b =>
                {
                    b.Property<long>("ObjectId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bigint");

                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<long>("ObjectId"));

                    // The explicit column name matches the name given by the rename in Up.
                    b.Property<string>("vo_resizable_row_json")
                        .IsRequired()
                        .HasColumnType("text")
                        .HasColumnName("vo_resizable_row_json");

                    // Count and date settings are stored as bigint. vo_max_date, like
                    // vo_created_at, is a number rather than a timestamp column.
                    b.Property<long>("vo_main_column_count")
                        .HasColumnType("bigint");

                    b.Property<long>("vo_max_date")
                        .HasColumnType("bigint");

                    b.Property<string>("vo_presetdatetimeoption_json")
                        .IsRequired()
                        .HasColumnType("text");

                    b.Property<long>("vo_quick_select_timeouttype")
                        .HasColumnType("bigint");

                    b.Property<string>("vo_quickselect_json")
                        .IsRequired()
                        .HasColumnType("text");

                    b.Property<long>("vo_standard_day_count")
                        .HasColumnType("bigint");

                    b.Property<long>("vo_standard_hour_count")
                        .HasColumnType("bigint");

                    b.Property<long>("vo_standard_minute_count")
                        .HasColumnType("bigint");

                    b.Property<long>("vo_standard_month_count")
                        .HasColumnType("bigint");

                    b.Property<long>("vo_standard_week_count")
                        .HasColumnType("bigint");

                    // The bool maps to a PostgreSQL boolean column and is not nullable.
                    b.Property<bool>("vo_submit_onrefresh")
                        .HasColumnType("boolean");

                    b.Property<string>("vo_tabulator_column_json")
                        .IsRequired()
                        .HasColumnType("text");

                    b.HasKey("ObjectId");

                    // The table name is the same one the bookmark entity uses, again under the
                    // default schema.
                    b.ToTable("analytic_user_settings", (string)null);
                });
#pragma warning restore 612, 618
        }
    }
}
