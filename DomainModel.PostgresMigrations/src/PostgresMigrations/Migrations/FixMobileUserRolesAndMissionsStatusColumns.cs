using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260930120001_FixMobileUserRolesAndMissionsStatusColumns")]
    public partial class FixMobileUserRolesAndMissionsStatusColumns : Migration
    {
        private static readonly (string Old, string New)[] Columns =
        {
            ("UserName", "SynchronizationClientName"),
            ("ChangesOn", "LastActive"),
            ("SyncedOn", "StartDate"),
            ("OperatiorRoleNames", "ActiveRolesJson"),
            ("OperatiorMissionStates", "OpenMissionsJson"),
            ("OperatiorSyncedOn", "DateCreated"),
            ("ManagerSyncedOn", "DateModified")
        };

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            foreach (var (oldName, newName) in Columns)
            {
                migrationBuilder.RenameColumn(name: oldName, schema: "public", table: "MobileUserRolesAndMissionsStatus", newName: newName);
            }
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            foreach (var (oldName, newName) in Columns)
            {
                migrationBuilder.RenameColumn(name: newName, schema: "public", table: "MobileUserRolesAndMissionsStatus", newName: oldName);
            }
        }
    }
}
