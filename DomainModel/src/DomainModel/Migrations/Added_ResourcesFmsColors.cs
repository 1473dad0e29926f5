/*
 * Creates the ResourcesFmsColors table, which maps an integer FmsStatus to an optional hex color
 * string and an active flag, with each row owned by a Site; Down removes the table again. Warning
 * CS1591, about public members without XML documentation, is off for this class and restored at
 * the end.
 */
#pragma warning disable CS1591

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DomainModel.DataEntitiesContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20251202095921_Added_ResourcesFmsColors")]
    public partial class Added_ResourcesFmsColors : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Id and the four date columns take their SQL defaults only when an insert omits them.
            migrationBuilder.CreateTable(
                name: "ResourcesFmsColors",
                columns: table => new
                {
                    Id = table.Column<System.Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "newsequentialid()"),
                    FmsStatus = table.Column<int>(type: "int", nullable: false),
                    ColorHex = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    DateCreated = table.Column<System.DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    DateModified = table.Column<System.DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    DateInsertedInDatabase = table.Column<System.DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    DateUpdatedInDatabase = table.Column<System.DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    SiteId = table.Column<System.Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the only key column; when an insert omits it, newsequentialid() fills
                    // it with a GUID from the database server.
                    table.PrimaryKey("PK_ResourcesFmsColors", x => x.Id);
                    // Restrict makes the database refuse to delete a Site while any color row
                    // still references it.
                    table.ForeignKey(
                        name: "FK_ResourcesFmsColors_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Restrict);
                });

            // The unique index covers FmsStatus alone, so the table can hold at most one row per
            // status value whatever its SiteId or IsActive; a second row with the same status
            // fails on insert, even for a different site.
            migrationBuilder.CreateIndex(
                name: "IX_ResourcesFmsColors_FmsStatus",
                table: "ResourcesFmsColors",
                column: "FmsStatus",
                unique: true);

            // This non-unique index supports lookups and joins by site.
            migrationBuilder.CreateIndex(
                name: "IX_ResourcesFmsColors_SiteId",
                table: "ResourcesFmsColors",
                column: "SiteId");
        }

        /// <inheritdoc />
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its keys and both indexes, and discards every stored
            // color.
            migrationBuilder.DropTable(
                name: "ResourcesFmsColors");
        }
    }
}
#pragma warning restore CS1591
