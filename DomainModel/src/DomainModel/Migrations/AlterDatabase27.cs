/*
 * Makes radio channel names unique per site and alarm keywords unique per site, name and keyword,
 * and rewrites one stored setting into object form. Existing duplicates are cleared first, then
 * the two unique indexes are built, so this order must be kept.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20221214143340_AlterDatabase27")]
    public partial class AlterDatabase27 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {

            // Within each (Name, SiteId) group, the earliest-inserted row keeps its name and later
            // rows get '_UQ_' plus a new GUID appended. For example, three rows named "Ch1" leave
            // the first as "Ch1" and give the other two distinct suffixed names.
            migrationBuilder.Sql(@"
                UPDATE radio_channel
                SET radio_channel.Name = radio_channel.Name + '_UQ_' + CAST(NEWID() as nvarchar(max))
                FROM RadioChannel as radio_channel
                INNER JOIN (SELECT Id, [Name], ROW_NUMBER() OVER (PARTITION BY [Name], SiteId ORDER BY DateInsertedInDatabase) AS RowNumber FROM RadioChannel) partitioned_radio_channel
                ON radio_channel.Id = partitioned_radio_channel.Id
                WHERE partitioned_radio_channel.RowNumber > 1");

            //Delete alarm keywords and keep only original
            migrationBuilder.Sql(@"         
                DELETE FROM alarm_keyword
                FROM AlarmKeyword as alarm_keyword
                INNER JOIN (SELECT Id, [Name], ROW_NUMBER() OVER (PARTITION BY [Name], Keyword, SiteId ORDER BY DateInsertedInDatabase) AS RowNumber FROM AlarmKeyword) partitioned_alarm_keyword
                ON alarm_keyword.Id = partitioned_alarm_keyword.Id
                WHERE partitioned_alarm_keyword.RowNumber > 1
            ");

            // Creating this index fails if any duplicate (SiteId, Name) pair survived the rename
            // above.
            migrationBuilder.CreateIndex(
                name: "IX_RadioChannel_SiteId_Name",
                table: "RadioChannel",
                columns: new[] { "SiteId", "Name" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AlarmKeyword_SiteId_Name_Keyword",
                table: "AlarmKeyword",
                columns: new[] { "SiteId", "Name", "Keyword" },
                unique: true);

            // Wraps the stored value under a Url key, and skips values already containing '{' so a
            // rerun does not wrap them twice.
            migrationBuilder.Sql(@"UPDATE [dbo].[AppSettings] SET [Value] = '{""Url"": ' + [Value] + '}' WHERE [Key] = 'BranemexLiveUrlSettings' AND [Value] IS NOT NULL AND [Value] NOT LIKE '%{%'");
        }

        /// <summary>
        /// Only drops the indexes; the renamed, deleted and rewritten data stay as they are.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_RadioChannel_SiteId_Name",
                table: "RadioChannel");

            migrationBuilder.DropIndex(
                name: "IX_AlarmKeyword_SiteId_Name_Keyword",
                table: "AlarmKeyword");
        }
    }
}
