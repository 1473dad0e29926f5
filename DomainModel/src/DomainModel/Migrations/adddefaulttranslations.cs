/*
 * Seeds three crisis-alarm translation overrides into dbo.TranslationOverwrites through raw SQL
 * when this migration is applied; Down performs no steps, so rolling back leaves the rows in
 * place.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241119091855_add-default-translations")]
    public partial class adddefaulttranslations : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // With no column list, the INSERT relies on the table's column order: a NEWID() key,
            // the resource key, the text, two GETDATE() timestamps, then a sixth text value.
            migrationBuilder.Sql("INSERT INTO dbo.TranslationOverwrites \r\nVALUES (NEWID(),'CrisisAlarmDialog_UnusualEvent',  'Außergewöhnliches Ereignis', GETDATE(), GETDATE(), '1. Alarmstufe (gelb)'),\r\n       (NEWID(),'CrisisAlarmDialog_PreCrisisAlarm',  'Katastrophenvoralarm', GETDATE(), GETDATE(), '2. Alarmstufe (orange)'),\r\n       (NEWID(),'CrisisAlarmDialog_CrisisAlarm',  'Katastrophenalarm', GETDATE(), GETDATE(), '3. Alarmstufe (rot)');");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
