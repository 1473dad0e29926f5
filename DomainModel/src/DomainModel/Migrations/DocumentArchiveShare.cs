/*
 * Creates and removes the DocumentArchiveShare table as an Entity Framework Core migration for
 * DataEntitiesContext. Up builds the table with its key, two flags, a required site reference, an
 * optional department station reference and audit columns, then indexes both reference columns.
 * Down reverses it by dropping the table. Up needs the Site and DepartmentStation tables to exist
 * already, because the new foreign keys point at their Id columns.
 */
#pragma warning disable CS8981 // The type name only contains lower-cased ascii characters. Such names may become reserved for the language.
#nullable enable
namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DataEntitiesContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20250307115353_DocumentArchiveShare")]
    public partial class DocumentArchiveShare : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The server fills Id with newsequentialid() and the four timestamp columns with
            // getutcdate() only when an insert leaves them out. RowVersion has no default and is
            // not nullable, so every insert must supply it.
            migrationBuilder.CreateTable(
                name: "DocumentArchiveShare",
                columns: table => new
                {
                    Id = table.Column<global::System.Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "newsequentialid()"),
                    AllSitesAndStations = table.Column<bool>(type: "bit", nullable: false),
                    Global = table.Column<bool>(type: "bit", nullable: false),
                    SiteId = table.Column<global::System.Guid>(type: "uniqueidentifier", nullable: false),
                    DepartmentStationId = table.Column<global::System.Guid>(type: "uniqueidentifier", nullable: true),
                    CreatedBy = table.Column<global::System.Guid>(type: "uniqueidentifier", nullable: true),
                    Created = table.Column<global::System.DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    Modified = table.Column<global::System.DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    CreatedTransactionId = table.Column<global::System.DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    ModifiedTransactionId = table.Column<global::System.DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    RowVersion = table.Column<global::System.Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the primary key, so each generated or supplied GUID must be unique.
                    table.PrimaryKey("PK_DocumentArchiveShare", x => x.Id);
                    // DepartmentStationId is nullable, so a share need not name a station. No
                    // onDelete is given, which leaves the action at NoAction: deleting a station
                    // that a share still references fails.
                    table.ForeignKey(
                        name: "FK_DocumentArchiveShare_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id");
                    // Cascade means deleting a Site also deletes every share row that references
                    // it.
                    table.ForeignKey(
                        name: "FK_DocumentArchiveShare_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });

            // This index and the next one speed up lookups by each reference column and the
            // reference checks made when a parent row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_DocumentArchiveShare_DepartmentStationId",
                table: "DocumentArchiveShare",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_DocumentArchiveShare_SiteId",
                table: "DocumentArchiveShare",
                column: "SiteId");
        }

        /// <inheritdoc />
        protected override void Down(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its indexes and foreign keys, and all rows in it are
            // lost.
            migrationBuilder.DropTable(
                name: "DocumentArchiveShare");
        }
    }
}
#nullable restore
#pragma warning restore CS8981 // The type name only contains lower-cased ascii characters. Such names may become reserved for the language.
