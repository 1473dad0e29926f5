/*
 * Defines a migration whose Up makes no schema changes, so only rolling it back alters the
 * database. Down reshapes several tables: it adds columns to the map tables, renames and splits an
 * address column, drops tables and columns, and rebuilds a unique index on Resource.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class AlterDatabase16 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Every added column is nullable, so rows that already exist get NULL and no default
            // value is needed.
            migrationBuilder.AddColumn<bool>( name: "HydrantsVisible", table: "MapHistoricalVersion", type: "bit", nullable: true);
            migrationBuilder.AddColumn<int>(name: "PdfPageNumber", table: "MapHistoricalVersion", type: "int", nullable: true);
            migrationBuilder.AddColumn<string>(name: "SourceFilePath", table: "MapHistoricalVersion", type: "nvarchar(max)", nullable: true);
            migrationBuilder.AddColumn<bool>(name: "HydrantsVisible", table: "Map", type: "bit", nullable: true);
            migrationBuilder.AddColumn<int>(name: "PdfPageNumber", table: "Map", type: "int", nullable: true);
            migrationBuilder.AddColumn<string>(name: "SourceFilePath", table: "Map", type: "nvarchar(max)", nullable: true);
            // Renaming keeps the existing values under the name Street; StreetNumber starts as
            // NULL for every row.
            migrationBuilder.RenameColumn(name: "StreetAndNumberOrPoi", table: "LandmarkObject", newName: "Street");
            migrationBuilder.AddColumn<string>(name: "StreetNumber", table: "LandmarkObject", type: "nvarchar(max)", nullable: true);
            migrationBuilder.DropTable(name: "UserTypeActiveDirectoryGroup");
            migrationBuilder.DropColumn(name: "InMissionFMSStatusDate", table: "MissionResource");
            migrationBuilder.DropColumn(name: "InMissionFMSStatusEnum", table: "MissionResource");
            migrationBuilder.DropColumn(name: "IsMain", table: "DepartmentStation");
            // The foreign key is dropped before its index, and the index before the column,
            // because SQL Server refuses to drop a column that a constraint or index still uses.
            migrationBuilder.DropForeignKey( name: "FK_ResourceStreamUrl_VideoStreamUrl_VideoStreamUrlId", table: "ResourceStreamUrl");
            migrationBuilder.DropIndex(name: "IX_ResourceStreamUrl_VideoStreamUrlId", table: "ResourceStreamUrl");
            migrationBuilder.DropColumn(name: "IsFavouriteVideoStreamUrl", table: "ResourceStreamUrl");
            migrationBuilder.DropColumn(name: "VideoStreamUrlId", table: "ResourceStreamUrl");
            // Name must be unique per ServiceType and SiteId only among rows that pass the filter,
            // meaning rows that are not deleted, not single-mission and not grouping. For example,
            // two deleted rows with the same name do not conflict, but if existing rows that pass
            // the filter already share a name, creating the index fails.
            migrationBuilder.CreateIndex(name: "IX_Resource_Name_ServiceType_SiteId", table: "Resource", columns: new[] { "Name", "ServiceType", "SiteId" }, unique: true, filter: "DeleteDate IS NULL AND IsSingleMissionResource = 0 AND IsGroupingResource = 0");
            migrationBuilder.DropTable(name: "SimulationWeather");
            migrationBuilder.DropColumn(name: "DeleteDate", table: "SimulationTimer");
        }
    }
}
