/*
 * Seeds the RabbitMqResetAppSettings row into the AppSettings table with raw SQL, adding it only
 * when that key is absent.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <summary>
    /// Adds the RabbitMqResetAppSettings key to AppSettings
    /// </summary>
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260128101916_EfSetRabbitMqReset26r1")]
    public partial class EfSetRabbitMqReset26r1 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The IF NOT EXISTS guard leaves an existing row and its value untouched. The doubled
            // quotes in the verbatim string make the stored value "false", quotes included.
            migrationBuilder.Sql(@"
                IF NOT EXISTS (SELECT 1 FROM AppSettings WHERE [Key] = 'RabbitMqResetAppSettings')
                BEGIN
                    INSERT INTO AppSettings ([Id], [DateCreated], [DateModified], [Key], [Value]) 
                    VALUES (NEWID(), GETUTCDATE(), GETUTCDATE(), 'RabbitMqResetAppSettings', '""false""')
                END
            ");
        }

        /// <summary>
        /// Rolling back keeps the inserted row, since this method is empty.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
