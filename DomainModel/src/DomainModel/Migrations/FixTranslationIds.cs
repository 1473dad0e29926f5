/*
 * EF Core migration that cleans up TranslationOverwrites rows: it deletes rows without a
 * description, then gives three rows, picked by label, fixed Id GUIDs.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250325161508_FixTranslationIds")]
    public partial class FixTranslationIds : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The delete runs before the updates, so a labelled row with a null description is
            // removed rather than re-keyed; a label with no matching row changes nothing.
            migrationBuilder.Sql(@"DELETE FROM TranslationOverwrites
WHERE TranslationDescription IS NULL;

UPDATE [dbo].[TranslationOverwrites]
SET [Id] = '7E500E0E-25EB-4D74-BA97-0F7B876FEE3E'
WHERE TranslationLabel =  'CrisisAlarmDialog_CrisisAlarm';   

UPDATE [dbo].[TranslationOverwrites]
SET [Id] = 'F09E64E3-E653-4A25-AD5E-A6862C37779D'
WHERE TranslationLabel =  'CrisisAlarmDialog_UnusualEvent';   

UPDATE [dbo].[TranslationOverwrites]
SET [Id] = '5BEB4A46-BD25-4059-AC99-D75742F4DF61'
WHERE TranslationLabel =  'CrisisAlarmDialog_PreCrisisAlarm';   ");
        }
        /// <summary>
        /// Left empty, so rolling back restores neither the deleted rows nor the old Ids.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
