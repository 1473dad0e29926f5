/*
 * An Entity Framework Core migration that adds a nullable LastOpenDate column to Mission, fills it
 * with the current server time on existing rows, and makes sure the ElsCleanerSettings app setting
 * has DeleteNonOpenedElsMissionsEnabled set to true.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250918171650_add-last-open-mission-date")]
    public partial class addlastopenmissiondate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<DateTime>(
                name: "LastOpenDate",
                table: "Mission",
                type: "datetime2",
                nullable: true);

            // Existing rows would otherwise hold null, so each one is stamped with the time the
            // migration runs.
            migrationBuilder.Sql(@"UPDATE Mission SET LastOpenDate = GETDATE() WHERE LastOpenDate IS NULL");

            // Existing setting: JSON_MODIFY sets only that property and keeps other keys, with a
            // null Value treated as '{}'. CAST(1 AS bit) writes JSON true rather than 1. Missing
            // setting: a new row is inserted with a fixed Id.
            migrationBuilder.Sql(@"IF EXISTS (SELECT 1 FROM AppSettings WHERE [Key] = 'ElsCleanerSettings')
                  BEGIN
                      UPDATE AppSettings
                      SET Value        = JSON_MODIFY(COALESCE(Value, N'{}'), '$.DeleteNonOpenedElsMissionsEnabled', CAST(1 AS bit)),
                          DateModified = GETDATE()
                      WHERE [Key] = 'ElsCleanerSettings';
                  END
                  ELSE
                  BEGIN
                      INSERT INTO AppSettings (Id, [Key], Value, DateCreated, DateModified)
                      VALUES
                      (
                          '569f0a4d-9268-403d-8662-8fce94692e6c',
                          'ElsCleanerSettings',
                          N'{""DeleteNonOpenedElsMissionsEnabled"": true}',
                          GETDATE(),
                          GETDATE()
                      );
                  END");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Only the column is removed, and the AppSettings change made in Up stays in place.
            migrationBuilder.DropColumn(
                name: "LastOpenDate",
                table: "Mission");
        }
    }
}
