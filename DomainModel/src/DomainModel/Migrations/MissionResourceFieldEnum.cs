/*
 * Converts the MissionResourceField column of MissionResourceHistoryV2 between integer codes and
 * text names on SQL Server, and converts it back on rollback. Up first deletes rows with codes 4
 * or 5, which have no name in its mapping. It then fills a nullable nvarchar(50) helper column
 * through a CASE map and drops the integer column. Finally it renames the helper column to the
 * original name and indexes it together with MissionResourceId. Down runs the same swap in reverse
 * through a non-null integer helper column. Each replace follows the same order: drop any index on
 * the column, add the helper column, copy the values, drop the old column, then rename. SQL Server
 * will not drop a column that an index still references, so the indexes must go first.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Design;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250918094229_MissionResourceFieldEnum")]
    public partial class MissionResourceFieldEnum : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // מחיקת כל הרשומות שה-MissionResourceField שלהן שווה 4 או 5
            migrationBuilder.Sql(@"
                DELETE FROM MissionResourceHistoryV2
                WHERE MissionResourceField IN (4, 5);
            ");

            // 0) מחיקת האינדקס הישן על העמודה
            migrationBuilder.Sql(@"
                IF EXISTS (
                    SELECT 1
                    FROM sys.indexes
                    WHERE name = 'IX_MissionResourceHistoryV2_MissionResourceId'
                    AND object_id = OBJECT_ID('dbo.MissionResourceHistoryV2')
                )
                DROP INDEX [IX_MissionResourceHistoryV2_MissionResourceId] ON [dbo].[MissionResourceHistoryV2];
            ");

            // 1) מוסיפים עמודת TEMP כ־string
            migrationBuilder.AddColumn<string>(
                name: "MissionResourceField_Temp",
                table: "MissionResourceHistoryV2",
                type: "nvarchar(50)",
                nullable: true);

            // 2) ממירים את הערכים ל-string לפי הערך המספרי הקיים
            migrationBuilder.Sql(@"
                UPDATE MissionResourceHistoryV2
                SET MissionResourceField_Temp =
                    CASE MissionResourceField
                        WHEN 0 THEN 'ResourceWorkingStatusEnum'
                        WHEN 1 THEN 'ResourceMissionStatusEnum'
                        WHEN 2 THEN 'OrganogramAreaId'
                        WHEN 3 THEN 'IsOrganogramAreaLeadingResource'
                        WHEN 6 THEN 'MapAddress'
                        WHEN 7 THEN 'InMissionFMSStatusEnum'
                        WHEN 8 THEN 'AlarmDate'
                        WHEN 9 THEN 'FMSStatusMarch'
                        WHEN 10 THEN 'FMSStatusArrived'
                        WHEN 11 THEN 'FMSStatusFinished'
                        WHEN 12 THEN 'FMSStatusStation'
                        ELSE NULL
                    END;
            ");

            // 3) מוחקים את האינדקס הקיים על העמודה
            migrationBuilder.Sql(@"
            IF EXISTS (
                SELECT 1
                FROM sys.indexes
                WHERE name = 'MissionResourceHistoryV2_MissionResourceField_MissionResourceId_index'
                  AND object_id = OBJECT_ID('dbo.MissionResourceHistoryV2')
            )
            DROP INDEX [MissionResourceHistoryV2_MissionResourceField_MissionResourceId_index] 
            ON [dbo].[MissionResourceHistoryV2];
        ");

            // 4) מסירים את עמודת ה־int הישנה
            migrationBuilder.DropColumn(
                name: "MissionResourceField",
                table: "MissionResourceHistoryV2");

            // 5) מעבירים את TEMP בשם המקורי
            migrationBuilder.RenameColumn(
                name: "MissionResourceField_Temp",
                table: "MissionResourceHistoryV2",
                newName: "MissionResourceField");
            
            // The composite index is built only after the rename, so it refers to the final column
            // name. A row that held code 7 is now indexed under 'InMissionFMSStatusEnum'. A code
            // with no CASE branch, such as 13, falls to ELSE and is stored as NULL, which the
            // nullable column accepts.
            migrationBuilder.CreateIndex(
                name: "MissionResourceHistoryV2_MissionResourceField_MissionResourceId_index",
                table: "MissionResourceHistoryV2",
                columns: new[] { "MissionResourceField", "MissionResourceId" });

        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // 1) מוחקים את האינדקס הקיים על string

            migrationBuilder.Sql(@"
            IF EXISTS (
                SELECT 1
                FROM sys.indexes
                WHERE name = 'MissionResourceHistoryV2_MissionResourceField_MissionResourceId_index'
                  AND object_id = OBJECT_ID('dbo.MissionResourceHistoryV2')
            )
            DROP INDEX [MissionResourceHistoryV2_MissionResourceField_MissionResourceId_index] 
            ON [dbo].[MissionResourceHistoryV2];
        ");

            // 2) מוסיפים עמודת TEMP כ־int
            migrationBuilder.AddColumn<int>(
                name: "MissionResourceField_Temp",
                table: "MissionResourceHistoryV2",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // 3) ממירים את ה-string למספר
            migrationBuilder.Sql(@"
                UPDATE MissionResourceHistoryV2
                SET MissionResourceField_Temp =
                    CASE MissionResourceField
                        WHEN 'ResourceWorkingStatusEnum' THEN 0
                        WHEN 'ResourceMissionStatusEnum' THEN 1
                        WHEN 'OrganogramAreaId' THEN 2
                        WHEN 'IsOrganogramAreaLeadingResource' THEN 3
                        WHEN 'MapAddress' THEN 6
                        WHEN 'InMissionFMSStatusEnum' THEN 7
                        WHEN 'AlarmDate' THEN 8
                        WHEN 'FMSStatusMarch' THEN 9
                        WHEN 'FMSStatusArrived' THEN 10
                        WHEN 'FMSStatusFinished' THEN 11
                        WHEN 'FMSStatusStation' THEN 12
                        ELSE 0
                    END;
            ");

            // The text column can be dropped only because step 1 removed the composite index that
            // referenced it. By this point every row has an integer value. NULL or unrecognised
            // names, including NULLs left by Up's ELSE branch, have become 0 and can no longer be
            // told apart from 'ResourceWorkingStatusEnum'. Rows that Up deleted for codes 4 and 5
            // are not restored.
            migrationBuilder.DropColumn(
                name: "MissionResourceField",
                table: "MissionResourceHistoryV2");

            // Renaming has to wait until the old column is dropped, because the original name must
            // be free. Afterwards the column is again a non-null int under its original name, and
            // every row holds a value because the helper column was added with default 0.
            migrationBuilder.RenameColumn(
                name: "MissionResourceField_Temp",
                table: "MissionResourceHistoryV2",
                newName: "MissionResourceField");


            // 6) יוצרים מחדש את האינדקס ההתחלתי
            migrationBuilder.Sql(@"
    IF NOT EXISTS (
        SELECT 1
        FROM sys.indexes
        WHERE name = 'IX_MissionResourceHistoryV2_MissionResourceId'
          AND object_id = OBJECT_ID('dbo.MissionResourceHistoryV2')
    )
    CREATE INDEX [IX_MissionResourceHistoryV2_MissionResourceId]
    ON [dbo].[MissionResourceHistoryV2] ([MissionResourceId]);
");
        }
    }
}
