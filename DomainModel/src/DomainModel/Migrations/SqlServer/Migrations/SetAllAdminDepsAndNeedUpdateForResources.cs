using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations.SqlServer.Migrations;

[DbContext(typeof(DataEntitiesContext))]
[Migration("20260622100509_SetAllAdminDepsAndNeedUpdateForResources")]
public partial class SetAllAdminDepsAndNeedUpdateForResources : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // 1. Очищаем таблицу ResourceAdministrativeDepartmentStation перед заполнением
        migrationBuilder.Sql(@"
                DELETE FROM ResourceAdministrativeDepartmentStation;
            ");

        // 2. Очищаем таблицу ResourceGroupTemplateAdministrativeDepartmentStation перед заполнением
        migrationBuilder.Sql(@"
                DELETE FROM ResourceGroupTemplateAdministrativeDepartmentStation;
            ");

        // 3. Заполняем таблицу ResourceAdministrativeDepartmentStation,
        // связывая все ресурсы со всеми активными отделами (DepartmentStation, DeleteDate IS NULL)
        migrationBuilder.Sql(@"
                INSERT INTO ResourceAdministrativeDepartmentStation (Id, SiteId, ResourceId, AdministrativeDepartmentStationId)
                SELECT 
                    NEWID() as Id,
                    r.SiteId,
                    r.Id as ResourceId,
                    ds.Id as AdministrativeDepartmentStationId
                FROM Resource r
                CROSS JOIN DepartmentStation ds
                WHERE ds.DeleteDate IS NULL
            ");

        // 4. Заполняем таблицу ResourceGroupTemplateAdministrativeDepartmentStation,
        // связывая все ресурсы групповых шаблонов со всеми активными отделами (DepartmentStation, DeleteDate IS NULL)
        migrationBuilder.Sql(@"
                INSERT INTO ResourceGroupTemplateAdministrativeDepartmentStation (Id, SiteId, ResourceGroupTemplateId, AdministrativeDepartmentStationId)
                SELECT 
                    NEWID() as Id,
                    rgt.SiteId,
                    rgt.Id as ResourceGroupTemplateId,
                    ds.Id as AdministrativeDepartmentStationId
                FROM ResourceGroupTemplate rgt
                CROSS JOIN DepartmentStation ds
                WHERE ds.DeleteDate IS NULL
            ");

        // 5. Берем все SynchronizationMasterClients, у которых FullSynchronization = 1
        // и устанавливаем NeedUpdate = 1
        migrationBuilder.Sql(@"
                UPDATE SynchronizationMasterClients
                SET NeedUpdate = 1
                WHERE FullSynchronization = 1
            ");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
    }
}
