/*
 * Extends the Resource and ResourceGroupTemplate tables with matching creator and editability
 * columns, then creates two link tables that tie each resource or template to administrative
 * department stations, each link optionally or necessarily naming a site. The four tables the new
 * foreign keys point to must already exist when Up runs. The two link tables share a shape but
 * differ in whether SiteId may be null and in which deletes cascade or are refused.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260616143812_PgCX53847_ResourceAdministration")]
    public partial class PgCX53847_ResourceAdministration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The creator and editability columns that Down removes from ResourceGroupTemplate and
            // Resource.
            migrationBuilder.AddColumn<string>(
                name: "Creator_ClientName",
                schema: "public",
                table: "ResourceGroupTemplate",
                type: "text",
                nullable: true);

            // Nullable, so rows already in the table get null here and in the other creator
            // columns; no creator is filled in for existing templates.
            migrationBuilder.AddColumn<Guid>(
                name: "Creator_CreatorDepartmentStationId",
                schema: "public",
                table: "ResourceGroupTemplate",
                type: "uuid",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Creator_SynchronizationRole",
                schema: "public",
                table: "ResourceGroupTemplate",
                type: "integer",
                nullable: true);

            // Non-nullable with a default of false, so every template that exists when the
            // migration runs gets false.
            migrationBuilder.AddColumn<bool>(
                name: "IsEditable",
                schema: "public",
                table: "ResourceGroupTemplate",
                type: "boolean",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "Creator_ClientName",
                schema: "public",
                table: "Resource",
                type: "text",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "Creator_CreatorDepartmentStationId",
                schema: "public",
                table: "Resource",
                type: "uuid",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Creator_SynchronizationRole",
                schema: "public",
                table: "Resource",
                type: "integer",
                nullable: true);

            // Same rule as the template flag: every existing resource starts with IsEditable
            // false.
            migrationBuilder.AddColumn<bool>(
                name: "IsEditable",
                schema: "public",
                table: "Resource",
                type: "boolean",
                nullable: false,
                defaultValue: false);

            // PostgreSQL accepts a row here only if its ResourceId and
            // AdministrativeDepartmentStationId match existing rows, and its SiteId does too
            // whenever it is not null.
            migrationBuilder.CreateTable(
                name: "ResourceAdministrativeDepartmentStation",
                columns: table => new
                {
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: false),
                    AdministrativeDepartmentStationId = table.Column<Guid>(type: "uuid", nullable: false),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: true)
                },
                constraints: table =>
                {
                    // Composite key, so a resource links to a given department station at most
                    // once; inserting the same pair again fails, even with a different SiteId.
                    table.PrimaryKey("PK_ResourceAdministrativeDepartmentStation", x => new { x.ResourceId, x.AdministrativeDepartmentStationId });
                    // Cascade: deleting a department station deletes its resource links. The name
                    // ends in "~" because EF Core truncates identifiers longer than PostgreSQL's
                    // 63-character limit.
                    table.ForeignKey(
                        name: "FK_ResourceAdministrativeDepartmentStation_DepartmentStation_A~",
                        column: x => x.AdministrativeDepartmentStationId,
                        principalSchema: "public",
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a resource also deletes all of its department-station links.
                    table.ForeignKey(
                        name: "FK_ResourceAdministrativeDepartmentStation_Resource_ResourceId",
                        column: x => x.ResourceId,
                        principalSchema: "public",
                        principalTable: "Resource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Restrict: a site cannot be deleted while any resource link still names it;
                    // links with a null SiteId place no hold on any site.
                    table.ForeignKey(
                        name: "FK_ResourceAdministrativeDepartmentStation_Site_SiteId",
                        column: x => x.SiteId,
                        principalSchema: "public",
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Template counterpart of the resource link table, but SiteId is required here, so
            // every template link must name an existing site.
            migrationBuilder.CreateTable(
                name: "ResourceGroupTemplateAdministrativeDepartmentStation",
                columns: table => new
                {
                    ResourceGroupTemplateId = table.Column<Guid>(type: "uuid", nullable: false),
                    AdministrativeDepartmentStationId = table.Column<Guid>(type: "uuid", nullable: false),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    // Same pair-uniqueness rule: one row per template and department station.
                    table.PrimaryKey("PK_ResourceGroupTemplateAdministrativeDepartmentStation", x => new { x.ResourceGroupTemplateId, x.AdministrativeDepartmentStationId });
                    // Unlike the resource table, deleting a department station or a template is
                    // refused while links to it remain, so those links must be removed first.
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplateAdministrativeDepartmentStation_Depart~",
                        column: x => x.AdministrativeDepartmentStationId,
                        principalSchema: "public",
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplateAdministrativeDepartmentStation_Resour~",
                        column: x => x.ResourceGroupTemplateId,
                        principalSchema: "public",
                        principalTable: "ResourceGroupTemplate",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Reverse of the resource table: deleting a site removes every template link
                    // that names it.
                    table.ForeignKey(
                        name: "FK_ResourceGroupTemplateAdministrativeDepartmentStation_Site_S~",
                        column: x => x.SiteId,
                        principalSchema: "public",
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                },
                schema: "public");
        }
    }
}
