/*
 * Creates a filtered SQL Server index on the Resource table's creator department station column on
 * upgrade, and drops it on rollback, both through raw SQL.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations.SqlServer.Migrations
{
    using DomainModel;

    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260630132233_AddSearchIndexForAdminDeps")]
    public partial class AddSearchIndexForAdminDeps : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows with a null department are left out of the index, and the INCLUDE columns let
            // lookups by department read those columns without touching the table.
            migrationBuilder.Sql("\r\n            CREATE NONCLUSTERED INDEX IX_Resource_CreatorDept\r\n            ON [dbo].[Resource] ([Creator_CreatorDepartmentStationId])\r\n            INCLUDE ([Id], [DeleteDate], [IsSingleMissionResource], [IsGroupingResource])\r\n            WHERE [Creator_CreatorDepartmentStationId] IS NOT NULL;\r\n            ");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // IF EXISTS keeps rollback from failing when the index is already gone.
            migrationBuilder.Sql("DROP INDEX IF EXISTS IX_Resource_CreatorDept ON [dbo].[Resource];");
        }
    }
}
