/*
 * Migration that keeps one take-over history row per mission, makes the mission index unique and
 * adds a nullable VitalDataStatus column to ResourceTelemetryData. Up deletes duplicates before
 * rebuilding the index; Down only drops the added column.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20230425122330_AlterDatabase37")]
    public partial class AlterDatabase37 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(
            Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder
            )
        {
            // Numbers each mission's rows from newest DateInsertedInDatabase down and deletes all
            // but row 1, so three rows for a mission leave only the latest. This must run before
            // the unique index is created, which fails while duplicates exist.
            migrationBuilder.Sql(@"         
                DELETE FROM [ElsMissionTakeOverHistory]
                FROM [ElsMissionTakeOverHistory] as elsMissionTakeOverHistory
                INNER JOIN (SELECT Id, ROW_NUMBER() OVER (PARTITION BY [ElsMissionId] ORDER BY DateInsertedInDatabase desc) AS RowNumber FROM ElsMissionTakeOverHistory) partitioned_elsMissionTakeOverHistory
                ON elsMissionTakeOverHistory.Id = partitioned_elsMissionTakeOverHistory.Id
                WHERE partitioned_elsMissionTakeOverHistory.RowNumber > 1
            ");

            // The index keeps its name but is dropped and rebuilt, because uniqueness is set on
            // creation.
            migrationBuilder.DropIndex(
                name: "IX_ElsMissionTakeOverHistory_ElsMissionId",
                table: "ElsMissionTakeOverHistory"
                );

            migrationBuilder.CreateIndex(
                name: "IX_ElsMissionTakeOverHistory_ElsMissionId",
                table: "ElsMissionTakeOverHistory",
                column: "ElsMissionId",
                unique: true
                );

            // Nullable, so existing telemetry rows get NULL and need no default.
            migrationBuilder.AddColumn<int>(
                name: "VitalDataStatus",
                table: "ResourceTelemetryData",
                type: "int",
                nullable: true
                );
        }

        protected override void Down(
            Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder
            )
        {
            // Deleted history rows and the unique index remain after rollback.
            migrationBuilder.DropColumn(
                name: "VitalDataStatus",
                table: "ResourceTelemetryData"
                );
        }
    }
}
