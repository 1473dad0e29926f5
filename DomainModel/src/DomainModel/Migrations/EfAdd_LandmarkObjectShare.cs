/*
 * Adds database support for share configurations on landmark objects: Up adds an optional
 * department-station reference to LandmarkObject and creates the LandmarkObjectShareConfiguration
 * table with its keys and indexes, and Down removes both in reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241105134607_EfAdd_LandmarkObjectShare")]
    public partial class EfAdd_LandmarkObjectShare : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing LandmarkObject rows stay valid with no value
            // supplied.
            migrationBuilder.AddColumn<Guid>(
                name: "DepartmentStationId",
                table: "LandmarkObject",
                type: "uniqueidentifier",
                nullable: true);

            // SQL Server fills Id with newsequentialid() when an insert omits it. TransformData
            // holds at most 250 characters or null. The four audit columns default to getutcdate()
            // when no value is given.
            migrationBuilder.CreateTable(
                name: "LandmarkObjectShareConfiguration",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "newsequentialid()"),
                    TransformData = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    IsEnabled = table.Column<bool>(type: "bit", nullable: false),
                    LandmarkObjectId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CrBy = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    CrOn = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    ChBy = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    ChOn = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    SiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // Id alone is the primary key, so a landmark object or site can have any
                    // number of share configurations.
                    table.PrimaryKey("PK_LandmarkObjectShareConfiguration", x => x.Id);
                    // No onDelete is given, so the migration builder uses its default of NoAction.
                    // Deleting a referenced DepartmentStation row fails rather than clearing this
                    // column.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectShareConfiguration_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    // With Restrict, a LandmarkObject row cannot be deleted while any share
                    // configuration still references it.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectShareConfiguration_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // SiteId is non-nullable and restricted, so every configuration needs an
                    // existing site, and that site cannot be deleted while referenced.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectShareConfiguration_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Each foreign-key column gets its own non-unique index, which supports lookups by
            // that reference.
            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectShareConfiguration_DepartmentStationId",
                table: "LandmarkObjectShareConfiguration",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectShareConfiguration_LandmarkObjectId",
                table: "LandmarkObjectShareConfiguration",
                column: "LandmarkObjectId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectShareConfiguration_SiteId",
                table: "LandmarkObjectShareConfiguration",
                column: "SiteId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table removes its indexes and foreign keys with it, so they need no
            // separate steps here.
            migrationBuilder.DropTable(
                name: "LandmarkObjectShareConfiguration");

            // This undoes the first step of Up. Any department-station values stored on landmark
            // objects are lost.
            migrationBuilder.DropColumn(
                name: "DepartmentStationId",
                table: "LandmarkObject");
        }
    }
}
