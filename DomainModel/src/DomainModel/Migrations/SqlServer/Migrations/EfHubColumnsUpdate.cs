/*
 * Defines an Entity Framework Core migration for DataEntitiesContext whose Up records no
 * operations and whose Down removes the same four columns, HubChangedByNode, HubId, HubOwnerNode
 * and HubShareId, from each of 218 tables, 872 DropColumn operations in all. Both methods only
 * append operations to the MigrationBuilder, and the migrator turns them into SQL Server
 * statements afterwards, running them in the order they were added. Applying this migration leaves
 * every table as it was. Rolling back past it deletes those columns and every value stored in
 * them. Each drop needs its column to exist when Down runs.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Linq.Expressions;
namespace DomainModel.Migrations.SqlServer.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260511152003_EfHubColumnsUpdate")]
    public partial class EfHubColumnsUpdate : Migration
    {
        /// <summary>
        /// Records no operations, so applying this migration alters no table. The migrator still
        /// adds this migration's id to its history table, and that row is what a later rollback to
        /// an older migration uses to decide that Down must run.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Reverses this migration by recording a drop of each of the four columns on every listed
        /// table, with nothing recreated afterwards, so all values in those 872 columns are lost.
        /// When EF Core runs Down inside a transaction, as it does on SQL Server by default, any
        /// failing drop (a missing column, or an index or key still using one) reverts the drops
        /// already executed here, and the migration stays recorded as applied. Only after every
        /// drop succeeds is its history row deleted.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Table 1 of 218, drops 1 to 4 of 872. Dropping a column discards its values in every
            // row, and nothing in Down copies them out first.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VideoStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VideoStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VideoStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VideoStreamUrl");

            // Table 2, drops 5 to 8. Up adds nothing, so applying this migration again after Down
            // leaves these four columns missing from this table.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimTriageLocation");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimTriageLocation");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimTriageLocation");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimTriageLocation");

            // Table 3, drops 9 to 12. SQL Server rejects dropping a column that does not exist,
            // and that error ends the whole rollback at this call.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimTriageHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimTriageHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimTriageHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimTriageHistory");

            // Table 4, drops 13 to 16. Down takes no input besides the builder, so every rollback
            // through this migration records exactly this block for this table.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimTelemetryData");

            // Table 5, drops 17 to 20. Table and column names are fixed strings, so renaming an
            // entity or property in the model does not change them here.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimParameters");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimParameters");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimParameters");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimParameters");

            // Table 6, drops 21 to 24. These calls only append operations to the builder; no SQL
            // reaches the database until the migrator runs the finished list.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimObservationHint");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimObservationHint");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimObservationHint");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimObservationHint");

            // Table 7, drops 25 to 28. For each drop, EF Core's SQL Server generator first removes
            // any default constraint bound to the column, then emits the DROP COLUMN.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimMarkerHistory");

            // Table 8, drops 29 to 32. An index, foreign key or check constraint still referencing
            // one of these columns blocks its drop, because Down removes none of them.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimInjuryPoint");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimInjuryPoint");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimInjuryPoint");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimInjuryPoint");

            // Table 9, drops 33 to 36. Each call yields its own ALTER TABLE ... DROP COLUMN
            // statement, so this table is altered four separate times in a row.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimHistory");

            // Table 10, drops 37 to 40, with 832 remaining after this block. An empty table loses
            // the same four columns; the row count does not affect what is dropped.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimFavouriteForRole");

            // Table 11, drops 41 to 44. A SQL script generated for this rollback lists these
            // statements in exactly the order of the calls.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimDiagnoseHint");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimDiagnoseHint");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimDiagnoseHint");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimDiagnoseHint");

            // Table 12, drops 45 to 48. When one drop fails, later drops never run, and the
            // enclosing transaction undoes the ones already executed.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Victim");

            // Table 13, drops 49 to 52. DropColumn needs only the column and table names here; the
            // columns' types and nullability play no part in the operation.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserTypeActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserTypeActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserTypeActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserTypeActiveDirectoryGroup");

            // Table 14, drops 53 to 56. SQL Server removes a dropped column from the table
            // definition but frees the space its values used only when the rows are rebuilt.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserSetting");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserSetting");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserSetting");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserSetting");

            // Table 15, drops 57 to 60. Down runs only when the rollback target is a migration
            // older than this one; stopping at this one keeps these columns.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserRole");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserRole");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserRole");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserRole");

            // Table 16, drops 61 to 64. Once all 872 drops succeed, EF Core deletes this
            // migration's row from its history table, marking it as not applied.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserResourceType");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserResourceType");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserResourceType");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserResourceType");

            // Table 17, drops 65 to 68. After the rollback, any query naming one of these columns
            // on this table fails with an invalid column name error.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserResourceRole");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserResourceRole");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserResourceRole");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserResourceRole");

            // Table 18, drops 69 to 72. If the table itself is absent, SQL Server rejects the
            // statement just as it does for a missing column.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserRefreshToken");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserRefreshToken");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserRefreshToken");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserRefreshToken");

            // Table 19, drops 73 to 76. ALTER TABLE must wait for a schema modification lock, so
            // open transactions on this table delay the drop or let it time out.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserDepartmentStation");

            // Table 20, drops 77 to 80, so 80 of 872 are recorded. During a rollback, Down of
            // every newer migration runs before this method, while these columns still exist.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "User");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "User");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "User");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "User");

            // Table 21, drops 81 to 84. Values are lost for all rows at once; no filter or
            // condition limits the drop to some rows.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "TranslationOverwrites");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "TranslationOverwrites");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "TranslationOverwrites");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "TranslationOverwrites");

            // Table 22, drops 85 to 88. The empty Up means a later database update past this
            // migration restores none of these columns.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "TrainingSimulatorTimer");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "TrainingSimulatorTimer");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "TrainingSimulatorTimer");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "TrainingSimulatorTimer");

            // Table 23, drops 89 to 92. A missing column here fails the rollback after the first
            // 88 drops have run, and the enclosing transaction undoes them.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationSystemAssignments");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationSystemAssignments");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationSystemAssignments");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationSystemAssignments");

            // Table 24, drops 93 to 96. This table gets the same four drops as every other table
            // in Down, no more and no fewer.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationNodeLoads");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationNodeLoads");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationNodeLoads");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationNodeLoads");

            // Table 25, drops 97 to 100, so the hundredth drop closes this block. The names must
            // match the database's column names under its collation rules.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationMasterEvents");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationMasterEvents");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationMasterEvents");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationMasterEvents");

            // Table 26, drops 101 to 104. Because operations are only recorded here, the call
            // order becomes the statement order when the migrator executes them.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationMasterClients");

            // Table 27, drops 105 to 108. A default value bound to one of these columns is removed
            // along with it by the SQL Server generator's extra step.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationMasterClientMissions");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationMasterClientMissions");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationMasterClientMissions");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationMasterClientMissions");

            // Table 28, drops 109 to 112. Down removes no index or key before dropping, so a drop
            // succeeds only if nothing else in the table depends on the column.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationMasterClientDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationMasterClientDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationMasterClientDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationMasterClientDepartmentStation");

            // Table 29, drops 113 to 116. Four statements, not one combined ALTER, are emitted for
            // this table, each naming a single column.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationMaster");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationMaster");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationMaster");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationMaster");

            // Table 30, drops 117 to 120, with 752 remaining. Whether the table holds zero rows or
            // many, the result is the same four-column removal.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationClientMissions");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationClientMissions");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationClientMissions");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationClientMissions");

            // Table 31, drops 121 to 124. Scripted output for this rollback places these four
            // statements right after those of the previous table.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationClientEvents");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationClientEvents");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationClientEvents");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationClientEvents");

            // Table 32, drops 125 to 128. A failure at drop 125 leaves the 747 drops after it
            // unrun and reverts the 124 before it with the transaction.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationClientAvailableDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationClientAvailableDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationClientAvailableDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationClientAvailableDepartmentStation");

            // Table 33, drops 129 to 132. The drop operations carry only names, so the columns'
            // SQL types never need to be restated here.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationClient");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationClient");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationClient");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationClient");

            // Table 34, drops 133 to 136. Storage used by the dropped values stays allocated in
            // existing rows until those rows are rebuilt.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SymbolDefinitions");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SymbolDefinitions");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SymbolDefinitions");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SymbolDefinitions");

            // Table 35, drops 137 to 140. A rollback whose target is this migration itself does
            // not run Down, so these columns survive it.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Symbol");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Symbol");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Symbol");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Symbol");

            // Table 36, drops 141 to 144. If any drop fails, the history row for this migration
            // stays, so EF Core still treats the migration as applied.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Supplier");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Supplier");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Supplier");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Supplier");

            // Table 37, drops 145 to 148. Code that still maps these four columns on this table
            // gets invalid column name errors from SQL Server after the rollback.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "StockItems");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "StockItems");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "StockItems");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "StockItems");

            // Table 38, drops 149 to 152. A table missing from the database stops the rollback
            // here with an error, exactly as a missing column would.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SpecialEquipment");

            // Table 39, drops 153 to 156. Each drop holds a schema modification lock on this
            // table, blocking other readers and writers of it until the transaction ends.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SiteSetting");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SiteSetting");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SiteSetting");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SiteSetting");

            // Table 40, drops 157 to 160, so 160 are recorded. Newer migrations are rolled back
            // first, so their Down methods run while these columns are still present.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationWeather");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationWeather");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationWeather");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationWeather");

            // Table 41, drops 161 to 164. All values in these four columns go with them, and
            // nothing in this migration can restore them later.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationTimer");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationTimer");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationTimer");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationTimer");

            // Table 42, drops 165 to 168. Running a forward database update after the rollback
            // applies the empty Up, which recreates nothing here.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationMessageSender");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationMessageSender");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationMessageSender");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationMessageSender");

            // Table 43, drops 169 to 172. A column that is already gone makes SQL Server raise an
            // error at that drop, and the rollback stops there.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationMessageReceiver");

            // Table 44, drops 173 to 176. Every rollback through this migration records this same
            // block, because Down reads nothing but the builder it is given.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationMessageAttachment");

            // Table 45, drops 177 to 180, with 180 done and 692 left. These literal names are not
            // checked against the model, so a typo shows only when SQL Server runs the statement.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationMessage");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationMessage");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationMessage");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationMessage");

            // Table 46, drops 181 to 184. Nothing executes at this point; the builder collects the
            // operation and the migrator turns it into SQL later.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationInformation");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationInformation");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationInformation");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationInformation");

            // Table 47, drops 185 to 188. EF Core's SQL Server generator looks up and drops any
            // default constraint on each column before its DROP COLUMN.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationEvent");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationEvent");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationEvent");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationEvent");

            // Table 48, drops 189 to 192. A foreign key referencing one of these columns must be
            // gone before its drop can succeed, and Down drops no key.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SentDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SentDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SentDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SentDocumentArchiveSynchronizationEvent");

            // Table 49, drops 193 to 196. SQL Server receives four single-column ALTER TABLE
            // statements for this table, one per call.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SecurityToken");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SecurityToken");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SecurityToken");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SecurityToken");

            // Table 50, drops 197 to 200, so 200 of 872 are recorded. Row count does not matter:
            // the columns are removed the same way from a table holding no rows.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "RoleResourceType");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "RoleResourceType");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "RoleResourceType");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "RoleResourceType");

            // Table 51, drops 201 to 204. A generated rollback script shows these statements in
            // call order, so it can be checked before Down runs against a database.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "RoleDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "RoleDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "RoleDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "RoleDepartmentStation");

            // Table 52, drops 205 to 208. A failing drop here lets the transaction undo the 204
            // earlier drops, and all later ones are skipped.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "RoleActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "RoleActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "RoleActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "RoleActiveDirectoryGroup");

            // Table 53, drops 209 to 212. Only the names are passed; the length, type and
            // nullability of these columns have no effect on the operation.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Role");

            // Table 54, drops 213 to 216. Rows keep the space of the dropped values until the
            // table or its rows are rebuilt.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceView");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceView");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceView");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceView");

            // Table 55, drops 217 to 220. Rolling back to any migration before this one runs Down;
            // stopping at this one or a later one does not.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceTypeDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceTypeDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceTypeDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceTypeDepartmentStation");

            // Table 56, drops 221 to 224. EF Core removes this migration's history row only after
            // the whole of Down has succeeded.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceType");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceType");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceType");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceType");

            // Table 57, drops 225 to 228. After the rollback, SQL naming these columns on this
            // table fails with an invalid column name error.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceTelemetryData");

            // Table 58, drops 229 to 232. The drop expects the table to exist; a missing table
            // fails the statement and, with it, the rollback.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceStreamUrl");

            // Table 59, drops 233 to 236. Waiting for the schema modification lock on this table
            // can push the statement past its command timeout while other transactions stay open.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceStream");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceStream");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceStream");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceStream");

            // Table 60, drops 237 to 240, with 632 remaining. Newer migrations reverted before
            // this one still find these columns in place.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceSpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceSpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceSpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceSpecialEquipment");

            // Table 61, drops 241 to 244. Whatever these columns hold is deleted, and Down saves
            // no copy beforehand.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourcesFmsColors");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourcesFmsColors");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourcesFmsColors");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourcesFmsColors");

            // Table 62, drops 245 to 248. Because Up is empty, moving forward past this migration
            // again adds no column back to this table.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourcePositionHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourcePositionHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourcePositionHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourcePositionHistory");

            // Table 63, drops 249 to 252. An absent column makes this statement fail, which ends
            // Down and rolls back its earlier work.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceHistory");

            // Table 64, drops 253 to 256. The block for this table matches the block for every
            // other table apart from the table name.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceGroupTemplateMember");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceGroupTemplateMember");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceGroupTemplateMember");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceGroupTemplateMember");

            // Table 65, drops 257 to 260, so 260 are done. A name here that differs from the
            // database's column name fails only when the SQL runs.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceGroupTemplateDevice");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceGroupTemplateDevice");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceGroupTemplateDevice");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceGroupTemplateDevice");

            // Table 66, drops 261 to 264. Like every call in Down, these only queue operations;
            // the database sees them after Down returns.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceGroupTemplate");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceGroupTemplate");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceGroupTemplate");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceGroupTemplate");

            // Table 67, drops 265 to 268. Any default constraint on these columns is dropped first
            // by the SQL Server generator, so it does not block the drop.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceGroupNameHint");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceGroupNameHint");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceGroupNameHint");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceGroupNameHint");

            // Table 68, drops 269 to 272. A check constraint or index naming one of these columns
            // makes SQL Server refuse its drop.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceFMSHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceFMSHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceFMSHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceFMSHistory");

            // Table 69, drops 273 to 276. One statement per column means an error is reported for
            // the single column that caused it.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceDeviceHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceDeviceHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceDeviceHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceDeviceHistory");

            // Table 70, drops 277 to 280, so 280 of 872 are recorded. A table with no rows loses
            // these columns exactly as a full one does.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceDevice");

            // Table 71, drops 281 to 284. Generating a script for this rollback emits these four
            // statements after the previous table's and before the next one's.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Resource");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Resource");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Resource");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Resource");

            // Table 72, drops 285 to 288. If drop 285 fails, the 284 before it are reverted and
            // the 587 after it never run.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "RequestedMaterials");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "RequestedMaterials");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "RequestedMaterials");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "RequestedMaterials");

            // Table 73, drops 289 to 292. The operation needs nothing but these two names; no type
            // or size is given or checked.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Report");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Report");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Report");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Report");

            // Table 74, drops 293 to 296. The table keeps the space of the dropped values in its
            // existing rows until they are rebuilt.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ReceivedDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ReceivedDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ReceivedDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ReceivedDocumentArchiveSynchronizationEvent");

            // Table 75, drops 297 to 300, so 300 are recorded. Down runs only when the rollback
            // target lies before this migration.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "RadioChannel");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "RadioChannel");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "RadioChannel");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "RadioChannel");

            // Table 76, drops 301 to 304. Until Down completes, this migration's history row stays
            // and EF Core still lists the migration as applied.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PredefinedResourceImportTypeMapping");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PredefinedResourceImportTypeMapping");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PredefinedResourceImportTypeMapping");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PredefinedResourceImportTypeMapping");

            // Table 77, drops 305 to 308. Once these columns are gone, any statement on this table
            // that names them is rejected by SQL Server.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PredefinedMessage");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PredefinedMessage");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PredefinedMessage");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PredefinedMessage");

            // Table 78, drops 309 to 312. A table that no longer exists makes this drop fail and
            // ends the rollback.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PredefinedEnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PredefinedEnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PredefinedEnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PredefinedEnforcementContact");

            // Table 79, drops 313 to 316. The schema modification lock taken for this drop waits
            // on every open transaction that uses the table.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PlannedMessageSender");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PlannedMessageSender");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PlannedMessageSender");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PlannedMessageSender");

            // Table 80, drops 317 to 320, with 552 remaining. The Down methods of newer migrations
            // have already run by now and saw these columns intact.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PlannedMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PlannedMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PlannedMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PlannedMessageReceiver");

            // Table 81, drops 321 to 324. Values in all rows vanish with the columns, and no step
            // keeps them.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PlannedMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PlannedMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PlannedMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PlannedMessageAttachment");

            // Table 82, drops 325 to 328. Reapplying this migration runs Up, which records
            // nothing, so these columns are not recreated.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PlannedMessage");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PlannedMessage");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PlannedMessage");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PlannedMessage");

            // Table 83, drops 329 to 332. Dropping a missing column is an error on SQL Server, and
            // the error ends this method's run.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Picture");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Picture");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Picture");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Picture");

            // Table 84, drops 333 to 336. Down records this same block on every run, since it
            // depends on no argument other than the builder.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Personnel");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Personnel");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Personnel");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Personnel");

            // Table 85, drops 337 to 340, so 340 are recorded. These strings are not tied to any
            // mapped property, so model changes leave them as written.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "OrganogramTemplateMission");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "OrganogramTemplateMission");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "OrganogramTemplateMission");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "OrganogramTemplateMission");

            // Table 86, drops 341 to 344. The builder keeps operations in call order, and the
            // migrator runs them in that order later.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "OrganogramAreaPredefinedData");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "OrganogramAreaPredefinedData");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "OrganogramAreaPredefinedData");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "OrganogramAreaPredefinedData");

            // Table 87, drops 345 to 348. The SQL Server generator clears any default constraint
            // on each column before it drops the column.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "OrganogramAreaMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "OrganogramAreaMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "OrganogramAreaMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "OrganogramAreaMarkerHistory");

            // Table 88, drops 349 to 352. Down drops no index, key or constraint, so one that uses
            // these columns makes the drop fail.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "OrganogramAreaHistory");

            // Table 89, drops 353 to 356. This table is altered by four statements in sequence,
            // each removing one column.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "OrganogramArea");

            // Table 90, drops 357 to 360, so 360 of 872 are recorded. Whether the table has zero
            // rows or many, the drop removes the same columns.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "OrderedMaterials");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "OrderedMaterials");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "OrderedMaterials");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "OrderedMaterials");

            // Table 91, drops 361 to 364. A rollback script lists these statements at the same
            // position as these calls.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MobileDeviceResource");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MobileDeviceResource");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MobileDeviceResource");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MobileDeviceResource");

            // Table 92, drops 365 to 368. Failing at drop 365 reverts the 364 before it and leaves
            // 507 unrun.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MobileDeviceDepartment");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MobileDeviceDepartment");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MobileDeviceDepartment");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MobileDeviceDepartment");

            // Table 93, drops 369 to 372. Only names travel in the operation; the columns'
            // definitions are not needed to drop them.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MobileDevice");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MobileDevice");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MobileDevice");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MobileDevice");

            // Table 94, drops 373 to 376. The space held by these values in existing rows is freed
            // only when the table is rebuilt.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionShareConfiguration");

            // Table 95, drops 377 to 380. Rolling back only to this migration, or to a newer one,
            // leaves Down unrun and these columns in place.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceTargetPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceTargetPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceTargetPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceTargetPositionHistory");

            // Table 96, drops 381 to 384. The history row for this migration is deleted as the
            // final step, after these drops and all the others.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceStatusHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceStatusHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceStatusHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceStatusHistory");

            // Table 97, drops 385 to 388. Queries that still name these columns on this table fail
            // after the rollback with an invalid column name error.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceStaticMapPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceStaticMapPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceStaticMapPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceStaticMapPositionHistory");

            // Table 98, drops 389 to 392. The statement fails if this table cannot be found, just
            // as for a missing column.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceStaticMapPosition");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceStaticMapPosition");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceStaticMapPosition");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceStaticMapPosition");

            // Table 99, drops 393 to 396. Long-running transactions on this table keep the drop
            // waiting for its schema modification lock.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceSSRResult");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceSSRResult");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceSSRResult");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceSSRResult");

            // Table 100, drops 397 to 400, with 472 remaining. Newer migrations have finished
            // their own Down before this point.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceSSRData");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceSSRData");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceSSRData");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceSSRData");

            // Table 101, drops 401 to 404. Everything stored in these columns is removed, and no
            // copy is made before the drop.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourcePersonnel");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourcePersonnel");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourcePersonnel");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourcePersonnel");

            // Table 102, drops 405 to 408. Since Up records nothing, a forward update afterwards
            // brings none of these columns back.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceMarkerHistory");

            // Table 103, drops 409 to 412. SQL Server raises an error if one of these columns is
            // missing, and Down stops at that drop.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceHistoryV2");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceHistoryV2");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceHistoryV2");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceHistoryV2");

            // Table 104, drops 413 to 416. Like every other table here, this one receives exactly
            // four drops and no other operation.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceExternalDataHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceExternalDataHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceExternalDataHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceExternalDataHistory");

            // Table 105, drops 417 to 420, so 420 are recorded. A mismatch between these literals
            // and the real column names is caught only by SQL Server at run time.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceExternalData");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceExternalData");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceExternalData");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceExternalData");

            // Table 106, drops 421 to 424. Calls here queue work; the statements run only after
            // Down has built the whole list.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceDevice");

            // Table 107, drops 425 to 428. Any default constraint on one of these columns is
            // dropped first by the SQL Server generator.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceAlarmDateHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceAlarmDateHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceAlarmDateHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceAlarmDateHistory");

            // Table 108, drops 429 to 432. An index or foreign key covering these columns must
            // already be gone, since Down does not drop it.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResource");

            // Table 109, drops 433 to 436, so this block ends at 436, exactly half of 872. Each
            // call here becomes a separate single-column ALTER TABLE.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionPriority");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionPriority");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionPriority");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionPriority");

            // Table 110, drops 437 to 440. An empty table takes the same four drops as one with
            // rows.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionHistory");

            // Table 111, drops 441 to 444. In a generated script these statements sit in the same
            // place as these calls.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionEquipmentResource");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionEquipmentResource");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionEquipmentResource");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionEquipmentResource");

            // Table 112, drops 445 to 448. A failure at drop 445 reverts 444 earlier drops and
            // leaves 427 unrun.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionEquipment");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionEquipment");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionEquipment");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionEquipment");

            // Table 113, drops 449 to 452. No column type, size or nullability is given; the
            // operation needs just the names.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionEnforcementInformation");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionEnforcementInformation");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionEnforcementInformation");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionEnforcementInformation");

            // Table 114, drops 453 to 456. Existing rows keep the space of the dropped values
            // until the table is rebuilt.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionDepartmentData");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionDepartmentData");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionDepartmentData");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionDepartmentData");

            // Table 115, drops 457 to 460, so 460 are recorded. This method runs only for a
            // rollback to a migration older than this one.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionChecklistState");

            // Table 116, drops 461 to 464. A failure anywhere in Down leaves this migration's
            // history row in place, so the migration still counts as applied.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Mission");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Mission");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Mission");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Mission");

            // Table 117, drops 465 to 468. After the rollback, references to these columns on this
            // table raise invalid column name errors.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageTypeReceiver");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageTypeReceiver");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageTypeReceiver");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageTypeReceiver");

            // Table 118, drops 469 to 472. A missing table fails this drop in the same way as a
            // missing column.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageType");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageType");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageType");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageType");

            // Table 119, drops 473 to 476. The drop's schema modification lock blocks all other
            // access to this table until the enclosing transaction ends.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageSubType");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageSubType");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageSubType");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageSubType");

            // Table 120, drops 477 to 480, with 392 remaining. Every newer migration has already
            // been rolled back when these drops execute.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageSender");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageSender");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageSender");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageSender");

            // Table 121, drops 481 to 484. Column values are lost for every row, and Down keeps
            // none of them.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageRelation");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageRelation");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageRelation");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageRelation");

            // Table 122, drops 485 to 488. The empty Up means a later forward update leaves these
            // columns absent from this table.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageReceiverGroupMember");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageReceiverGroupMember");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageReceiverGroupMember");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageReceiverGroupMember");

            // Table 123, drops 489 to 492. A column that is not there makes SQL Server reject this
            // drop and end the rollback.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageReceiverGroup");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageReceiverGroup");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageReceiverGroup");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageReceiverGroup");

            // Table 124, drops 493 to 496. Because Down reads no state of its own, this block is
            // recorded identically on every rollback.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageReceiver");

            // Table 125, drops 497 to 500, so 500 are recorded. These names are literals, so they
            // stay as written when the model changes.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageNumber");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageNumber");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageNumber");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageNumber");

            // Table 126, drops 501 to 504. Recording happens now, and execution follows in the
            // same order after Down returns.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageMarkerHistory");

            // Table 127, drops 505 to 508. The SQL Server generator removes any default constraint
            // on each column before dropping that column.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageHistory");

            // Table 128, drops 509 to 512. A constraint or index that still references one of
            // these columns makes its drop fail.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageForTrainingSimulatorConnection");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageForTrainingSimulatorConnection");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageForTrainingSimulatorConnection");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageForTrainingSimulatorConnection");

            // Table 129, drops 513 to 516. Four single-column statements are issued for this
            // table, in the order of these calls.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageForTrainingSimulator");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageForTrainingSimulator");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageForTrainingSimulator");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageForTrainingSimulator");

            // Table 130, drops 517 to 520, with 352 remaining. The drop behaves the same on an
            // empty table as on a full one.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageFavouriteForRole");

            // Table 131, drops 521 to 524. A scripted rollback keeps this call order, so the
            // script can be read to see the exact sequence.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageAttachment");

            // Table 132, drops 525 to 528. Failing at drop 525 reverts the 524 earlier drops and
            // skips the 347 after it.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Message");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Message");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Message");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Message");

            // Table 133, drops 529 to 532. The operation carries only names, not column
            // definitions, so none are restated here.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MaterialRequests");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MaterialRequests");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MaterialRequests");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MaterialRequests");

            // Table 134, drops 533 to 536. The space used by the dropped values stays in the rows
            // until they are rebuilt.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MaterialRequestHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MaterialRequestHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MaterialRequestHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MaterialRequestHistory");

            // Table 135, drops 537 to 540, so 540 are recorded. Rolling back to this migration or
            // a newer one never reaches this method.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MaterialRequestDocument");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MaterialRequestDocument");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MaterialRequestDocument");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MaterialRequestDocument");

            // Table 136, drops 541 to 544. EF Core deletes the history row only after the last of
            // the 872 drops has run.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapUserSetting");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapUserSetting");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapUserSetting");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapUserSetting");

            // Table 137, drops 545 to 548. SQL naming these columns on this table fails once they
            // are dropped.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapSetting");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapSetting");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapSetting");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapSetting");

            // Table 138, drops 549 to 552. If this table is missing, the statement fails and the
            // rollback ends here.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapPredefinedLayerGroupLayer");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapPredefinedLayerGroupLayer");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapPredefinedLayerGroupLayer");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapPredefinedLayerGroupLayer");

            // Table 139, drops 553 to 556. Other sessions using this table delay the drop until
            // they release their locks.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapPredefinedLayerGroup");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapPredefinedLayerGroup");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapPredefinedLayerGroup");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapPredefinedLayerGroup");

            // Table 140, drops 557 to 560, with 312 remaining. The Down methods of newer
            // migrations ran earlier, while these columns were still present.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapPredefinedLayer");

            // Table 141, drops 561 to 564. The values in these columns are discarded for every
            // row, with no copy kept.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapMarkerHistory");

            // Table 142, drops 565 to 568. Up records nothing, so these columns stay gone after a
            // later forward update.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapMarker");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapMarker");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapMarker");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapMarker");

            // Table 143, drops 569 to 572. A missing column stops Down here with a SQL Server
            // error and reverts the earlier drops.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapLinkedMap");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapLinkedMap");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapLinkedMap");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapLinkedMap");

            // Table 144, drops 573 to 576. This block is identical to the other 217 apart from the
            // table name it passes.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapLayer");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapLayer");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapLayer");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapLayer");

            // Table 145, drops 577 to 580, so 580 are recorded. A literal that does not match a
            // real column surfaces only as a SQL Server error.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapHistoricalVersion");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapHistoricalVersion");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapHistoricalVersion");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapHistoricalVersion");

            // Table 146, drops 581 to 584. These calls add to the operation list; nothing runs
            // until the list is executed.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapEventBuffer");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapEventBuffer");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapEventBuffer");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapEventBuffer");

            // Table 147, drops 585 to 588. A default constraint on these columns is removed first
            // by the SQL Server generator.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapEvent");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapEvent");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapEvent");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapEvent");

            // Table 148, drops 589 to 592. Down does not remove indexes or keys, so any that use
            // these columns block the drop.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapElement");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapElement");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapElement");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapElement");

            // Table 149, drops 593 to 596. Each column is removed by its own statement, so an
            // error points at the column that caused it.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Map");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Map");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Map");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Map");

            // Table 150, drops 597 to 600, so 600 of 872 are recorded. An empty table loses the
            // same columns as a full one.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Logo");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Logo");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Logo");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Logo");

            // Table 151, drops 601 to 604. In a rollback script these statements follow the order
            // of the calls.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LardisConfiguration");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LardisConfiguration");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LardisConfiguration");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LardisConfiguration");

            // Table 152, drops 605 to 608. Failing at drop 605 reverts 604 drops and skips the 267
            // after it.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectType");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectType");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectType");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectType");

            // Table 153, drops 609 to 612. Only names are passed, and the column definitions are
            // not needed.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectShareConfiguration");

            // Table 154, drops 613 to 616. The dropped values keep their space in existing rows
            // until a rebuild.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectRescueWard");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectRescueWard");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectRescueWard");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectRescueWard");

            // Table 155, drops 617 to 620, so 620 are recorded. Only a rollback past this
            // migration runs these drops.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectRescue");

            // Table 156, drops 621 to 624. A failed Down keeps the migration listed as applied in
            // the history table.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectPreventiveFPDistributor");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectPreventiveFPDistributor");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectPreventiveFPDistributor");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectPreventiveFPDistributor");

            // Table 157, drops 625 to 628. Afterwards, naming these columns on this table fails
            // with an invalid column name error.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectPreventiveFP");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectPreventiveFP");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectPreventiveFP");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectPreventiveFP");

            // Table 158, drops 629 to 632. A missing table fails this statement and stops the
            // rollback.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectManagerTaskNoteHint");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectManagerTaskNoteHint");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectManagerTaskNoteHint");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectManagerTaskNoteHint");

            // Table 159, drops 633 to 636. The schema modification lock blocks other access to
            // this table until the transaction commits.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectManagerTaskAttachment");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectManagerTaskAttachment");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectManagerTaskAttachment");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectManagerTaskAttachment");

            // Table 160, drops 637 to 640, with 232 remaining. Newer migrations were rolled back
            // before these drops run.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectManagerTask");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectManagerTask");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectManagerTask");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectManagerTask");

            // Table 161, drops 641 to 644. The data in these columns is gone after the drop, and
            // Down keeps no copy.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectHistory");

            // Table 162, drops 645 to 648. A forward update after the rollback does not recreate
            // these columns, since Up is empty.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectHazardInnerItem");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectHazardInnerItem");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectHazardInnerItem");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectHazardInnerItem");

            // Table 163, drops 649 to 652. An absent column raises an error that ends Down with
            // its earlier drops reverted.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectHazard");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectHazard");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectHazard");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectHazard");

            // Table 164, drops 653 to 656. This table receives exactly the same four drops as each
            // of the others.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectFireDepartmentOtherItem");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectFireDepartmentOtherItem");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectFireDepartmentOtherItem");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectFireDepartmentOtherItem");

            // Table 165, drops 657 to 660, so 660 are recorded. The names here are fixed strings,
            // independent of the model.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectFireDepartment");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectFireDepartment");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectFireDepartment");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectFireDepartment");

            // Table 166, drops 661 to 664. The execution order later matches this call order.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectEquipmentHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectEquipmentHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectEquipmentHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectEquipmentHistory");

            // Table 167, drops 665 to 668. A default constraint on a column is dropped by the SQL
            // Server generator before the column.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectEquipment");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectEquipment");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectEquipment");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectEquipment");

            // Table 168, drops 669 to 672. Indexes, keys or check constraints that reference these
            // columns make their drops fail.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectDocumentType");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectDocumentType");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectDocumentType");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectDocumentType");

            // Table 169, drops 673 to 676. One ALTER TABLE statement is emitted per column here.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectDocument");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectDocument");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectDocument");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectDocument");

            // Table 170, drops 677 to 680, with 192 remaining. The row count of this table does
            // not change the result.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectContactIncidentPerson");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectContactIncidentPerson");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectContactIncidentPerson");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectContactIncidentPerson");

            // Table 171, drops 681 to 684. A generated script lists these statements in this same
            // order.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectContactEntry");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectContactEntry");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectContactEntry");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectContactEntry");

            // Table 172, drops 685 to 688. Failing at drop 685 reverts the 684 before it and skips
            // the 187 after it.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectContact");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectContact");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectContact");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectContact");

            // Table 173, drops 689 to 692. No column definition is needed to drop these columns;
            // the names suffice.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectCategory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectCategory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectCategory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectCategory");

            // Table 174, drops 693 to 696. The space these values used is reclaimed only when the
            // rows are rebuilt.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObject");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObject");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObject");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObject");

            // Table 175, drops 697 to 700, so 700 are recorded. A rollback that stops at this
            // migration skips these drops.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Filter");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Filter");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Filter");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Filter");

            // Table 176, drops 701 to 704. The history row is removed only after Down succeeds in
            // full.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ExternalOrderItem");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ExternalOrderItem");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ExternalOrderItem");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ExternalOrderItem");

            // Table 177, drops 705 to 708. Any later SQL that names these columns on this table
            // fails.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ExternalOrderDocument");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ExternalOrderDocument");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ExternalOrderDocument");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ExternalOrderDocument");

            // Table 178, drops 709 to 712. A missing table makes this drop fail and ends the
            // rollback.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ExternalOrder");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ExternalOrder");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ExternalOrder");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ExternalOrder");

            // Table 179, drops 713 to 716. Open transactions on this table hold up the drop while
            // it waits for its lock.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ExtendedProperty");

            // Table 180, drops 717 to 720, with 152 remaining. Every newer migration has been
            // reverted by now.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "EventDispatches");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "EventDispatches");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "EventDispatches");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "EventDispatches");

            // Table 181, drops 721 to 724. The values these columns hold in every row are
            // discarded, and Down records no step that keeps a copy.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "EntityExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "EntityExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "EntityExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "EntityExtendedProperty");

            // Table 182, drops 725 to 728. Up records no operation, so updating forward past this
            // migration later does not put these columns back.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "EnforcementTask");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "EnforcementTask");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "EnforcementTask");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "EnforcementTask");

            // Table 183, drops 729 to 732. SQL Server refuses to drop a column that is not there,
            // and that refusal ends the rollback at this point.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "EnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "EnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "EnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "EnforcementContact");

            // Table 184, drops 733 to 736. Down reads no input besides the builder, so every
            // rollback through this migration records this same block.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Email");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Email");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Email");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Email");

            // Table 185, drops 737 to 740, so 740 of 872 are recorded. The literal names are not
            // checked against the model; a mismatch shows up only as a SQL Server error.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ElsMissionTakeOverHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ElsMissionTakeOverHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ElsMissionTakeOverHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ElsMissionTakeOverHistory");

            // Table 186, drops 741 to 744. The operations are queued here and sent to the database
            // later, in the same order as these calls.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DocumentArchiveShare");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DocumentArchiveShare");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DocumentArchiveShare");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DocumentArchiveShare");

            // Table 187, drops 745 to 748. EF Core's SQL Server generator drops any default
            // constraint on each column before the column itself.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DocumentArchiveProcessingQueue");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DocumentArchiveProcessingQueue");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DocumentArchiveProcessingQueue");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DocumentArchiveProcessingQueue");

            // Table 188, drops 749 to 752. An index, key or check constraint on one of these
            // columns blocks its drop, since Down removes none.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DistrictDistance");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DistrictDistance");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DistrictDistance");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DistrictDistance");

            // Table 189, drops 753 to 756. Four separate single-column ALTER TABLE statements are
            // produced for this table.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "District");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "District");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "District");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "District");

            // Table 190, drops 757 to 760, with 112 remaining after this block. A table with no
            // rows loses these four columns just as one with rows does.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DepartmentStationActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DepartmentStationActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DepartmentStationActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DepartmentStationActiveDirectoryGroup");

            // Table 191, drops 761 to 764. A script generated for the rollback shows these four
            // statements at this same position.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DepartmentStation");

            // Table 192, drops 765 to 768. Failing at drop 765 makes the enclosing transaction
            // revert the 764 before it and leaves the 107 after it unrun.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DepartmentSetting");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DepartmentSetting");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DepartmentSetting");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DepartmentSetting");

            // Table 193, drops 769 to 772. The operation holds just the column and table names;
            // the columns' types and nullability are never given.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DatabaseEventLog");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DatabaseEventLog");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DatabaseEventLog");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DatabaseEventLog");

            // Table 194, drops 773 to 776. SQL Server frees the space these values used in
            // existing rows only when the rows are rebuilt.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DamageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DamageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DamageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DamageMarkerHistory");

            // Table 195, drops 777 to 780, so 780 are recorded. Only a rollback to a migration
            // older than this one reaches these drops.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Damage");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Damage");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Damage");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Damage");

            // Table 196, drops 781 to 784. If Down fails before its end, the history row stays and
            // EF Core keeps treating this migration as applied.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CrmTimelineEvent");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CrmTimelineEvent");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CrmTimelineEvent");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CrmTimelineEvent");

            // Table 197, drops 785 to 788. Once dropped, these columns make any SQL that names
            // them on this table fail with an invalid column name error.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CrmTask");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CrmTask");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CrmTask");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CrmTask");

            // Table 198, drops 789 to 792. If this table is not in the database, SQL Server
            // rejects the statement and the rollback ends here.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CrmShiftScheduleRole");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CrmShiftScheduleRole");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CrmShiftScheduleRole");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CrmShiftScheduleRole");

            // Table 199, drops 793 to 796. The schema modification lock this ALTER TABLE needs
            // waits for open transactions on the table and then blocks all other access to it.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CrmShiftScheduleEntry");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CrmShiftScheduleEntry");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CrmShiftScheduleEntry");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CrmShiftScheduleEntry");

            // Table 200, drops 797 to 800, with 72 remaining. Every newer migration's Down has run
            // before this, while these columns still existed.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CrmShiftSchedule");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CrmShiftSchedule");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CrmShiftSchedule");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CrmShiftSchedule");

            // Table 201, drops 801 to 804. Whatever these columns hold is lost for all rows; no
            // filter restricts the drop to some of them.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CrmShiftDefinition");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CrmShiftDefinition");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CrmShiftDefinition");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CrmShiftDefinition");

            // Table 202, drops 805 to 808. Failing at drop 805 reverts the 804 before it and skips
            // the 67 after it.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Counties");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Counties");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Counties");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Counties");

            // Table 203, drops 809 to 812. A forward update after the rollback runs the empty Up
            // and leaves this table without the four columns.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CommunicationDevice");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CommunicationDevice");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CommunicationDevice");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CommunicationDevice");

            // Table 204, drops 813 to 816. This table gets exactly the four drops every other
            // table gets, no more and no fewer.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ColorEntity");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ColorEntity");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ColorEntity");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ColorEntity");

            // Table 205, drops 817 to 820, so 820 are recorded. A missing column raises an error
            // at its drop, ending Down with the earlier drops reverted.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "City");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "City");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "City");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "City");

            // Table 206, drops 821 to 824. Changing a mapped property name in the model leaves
            // these fixed strings as they are.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "BranemexAgentStatus");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "BranemexAgentStatus");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "BranemexAgentStatus");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "BranemexAgentStatus");

            // Table 207, drops 825 to 828. These calls still only add to the operation list;
            // execution begins after Down returns.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Checklist");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Checklist");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Checklist");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Checklist");

            // Table 208, drops 829 to 832. A default constraint on any of these columns is removed
            // by the SQL Server generator before the drop.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Blacklist");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Blacklist");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Blacklist");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Blacklist");

            // Table 209, drops 833 to 836. A foreign key, index or check constraint using one of
            // these columns makes its drop fail.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "AwareMappings");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "AwareMappings");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "AwareMappings");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "AwareMappings");

            // Table 210, drops 837 to 840, with 32 remaining. Each of the four statements for this
            // table removes a single column.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ApplicationState");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ApplicationState");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ApplicationState");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ApplicationState");

            // Table 211, drops 841 to 844. A scripted rollback lists these statements in call
            // order, so it shows the exact sequence before anything runs.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ApplicationEventLog");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ApplicationEventLog");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ApplicationEventLog");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ApplicationEventLog");

            // Table 212, drops 845 to 848. Failing at drop 845 reverts the 844 earlier drops and
            // skips the last 27.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "AlarmKeyword");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "AlarmKeyword");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "AlarmKeyword");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "AlarmKeyword");

            // Table 213, drops 849 to 852. Only names go into the operation; no column definition
            // is required to drop these columns.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "AlarmDetail");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "AlarmDetail");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "AlarmDetail");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "AlarmDetail");

            // Table 214, drops 853 to 856. The space of the dropped values stays allocated in this
            // table's rows until they are rebuilt.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Address");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Address");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Address");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Address");

            // Table 215, drops 857 to 860, with 12 remaining. Stopping a rollback at this
            // migration, or at a newer one, never runs these drops.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ActiveDirectoryUserCache");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ActiveDirectoryUserCache");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ActiveDirectoryUserCache");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ActiveDirectoryUserCache");

            // Table 216, drops 861 to 864, with 8 remaining. After the rollback, SQL naming these
            // columns on this table fails with an invalid column name error.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ActiveDirectoryGroupCache");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ActiveDirectoryGroupCache");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ActiveDirectoryGroupCache");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ActiveDirectoryGroupCache");

            // Table 217, drops 865 to 868, with 4 remaining. A missing table fails this statement
            // just as a missing column would.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ActiveDirectoryGroup");

            // Table 218, drops 869 to 872, the last block. Down returns after it; the migrator
            // then executes all 872 statements in order and deletes this migration's history row
            // only after they succeed.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "AbbreviationDescription");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "AbbreviationDescription");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "AbbreviationDescription");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "AbbreviationDescription");
        }
    }
}
