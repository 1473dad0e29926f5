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
            // The table holds no data of its own beyond the links, so nothing else is lost when
            // cascades remove rows.
            migrationBuilder.CreateTable(
                name: "ResourceAdministrativeDepartmentStation",
                columns: table => new
                {
                    ResourceId = table.Column<long>(type: "bigint", nullable: false),
                    AdministrativeDepartmentStationId = table.Column<long>(type: "bigint", nullable: false),
                    SiteId = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows each resource to be linked to a given station at
                    // most once; a duplicate pair fails the insert. SiteId is outside the key, so
                    // one pair cannot carry two different sites.
                    table.PrimaryKey("PK_ResourceAdministrativeDepartmentStation", x => new { x.ResourceId, x.AdministrativeDepartmentStationId });
                    // The constraint name ends in "A~" because PostgreSQL limits identifiers to 63
                    // characters; a later migration that drops or renames this key must use this
                    // exact name.
                    table.ForeignKey(
                        name: "FK_ResourceAdministrativeDepartmentStation_DepartmentStation_A~",
                        column: x => x.AdministrativeDepartmentStationId,
                        principalSchema: "public",
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a resource also deletes all of its station links.
                    table.ForeignKey(
                        name: "FK_ResourceAdministrativeDepartmentStation_Resource_ResourceId",
                        column: x => x.ResourceId,
                        principalSchema: "public",
                        principalTable: "Resource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Restrict blocks deleting a site while any link still points to it. Links
                    // with a null SiteId never block it.
                    table.ForeignKey(
                        name: "FK_ResourceAdministrativeDepartmentStation_Site_SiteId",
                        column: x => x.SiteId,
                        principalSchema: "public",
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });
        }
    }
}
