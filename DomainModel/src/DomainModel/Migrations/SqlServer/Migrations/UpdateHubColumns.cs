/*
 * Rolls a schema change back across many tables. Down first drops the HubClusterId, HubEntityId
 * and HubTimestamp columns from each listed table, then renames HubSourceNode to HubId and
 * HubPropagationId to HubChangedByNode on each. The MigrationBuilder calls only record operations.
 * EF Core's SQL Server provider turns them into ALTER TABLE and sp_rename statements and runs them
 * in the written order when the database is moved to an earlier migration. Every operation touches
 * one table, so tables share nothing but the migration's transaction. Each named column must exist
 * and each new name must be free, or the rollback stops with an error.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    public partial class UpdateHubColumns : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The first block removes the same three columns from every table before any rename
            // runs. No step copies their contents anywhere. Once the migration commits, the values
            // held in HubClusterId, HubEntityId and HubTimestamp are gone for every row, and only
            // a database backup can bring them back, so they have to be exported beforehand if
            // they are still needed.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "VideoStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "VideoStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "VideoStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "VictimTriageLocation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "VictimTriageLocation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "VictimTriageLocation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "VictimTriageHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "VictimTriageHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "VictimTriageHistory");

            // On SQL Server, EF Core turns each DropColumn into three steps. It looks in the
            // catalog for a default constraint bound to the column, drops that constraint with
            // ALTER TABLE ... DROP CONSTRAINT if one is found, and then runs ALTER TABLE ... DROP
            // COLUMN. A default on one of these columns therefore never blocks the drop, but no
            // other kind of dependent object is removed this way.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "VictimTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "VictimTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "VictimTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "VictimParameters");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "VictimParameters");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "VictimParameters");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "VictimObservationHint");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "VictimObservationHint");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "VictimObservationHint");

            // The generated SQL does not clear every dependent, and SQL Server rejects the drop
            // when one remains. Examples are an index keyed on the column, a foreign key, a check
            // constraint or a computed column over it. The error rolls back the migration's
            // transaction, so every drop and rename already done in this method is undone with it.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "VictimMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "VictimMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "VictimMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "VictimInjuryPoint");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "VictimInjuryPoint");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "VictimInjuryPoint");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "VictimHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "VictimHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "VictimHistory");

            // Removing a column only changes SQL Server's table metadata and rewrites no rows, so
            // the statement is quick even on a large table. The bytes the old values occupied stay
            // inside existing rows until the table or its clustered index is rebuilt. Disk usage
            // therefore does not shrink right after the rollback, even though the column is no
            // longer visible.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "VictimFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "VictimFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "VictimFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "VictimDiagnoseHint");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "VictimDiagnoseHint");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "VictimDiagnoseHint");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Victim");

            // Each ALTER TABLE takes a schema-modification lock on its table. EF Core normally
            // runs a migration's commands in one transaction, so that lock is held until the last
            // statement of Down commits. Sessions using a table handled early in the list wait for
            // the whole method, not just for this one statement.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "UserTypeActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "UserTypeActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "UserTypeActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "UserSetting");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "UserSetting");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "UserSetting");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "UserRole");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "UserRole");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "UserRole");

            // No schema argument is passed, so the generated statement names the table without a
            // schema. SQL Server then resolves it in the default schema of the account running the
            // rollback. A table kept in some other schema would not be found, and the statement
            // would fail with an invalid object name before any of its columns are touched.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "UserResourceType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "UserResourceType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "UserResourceType");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "UserResourceRole");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "UserResourceRole");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "UserResourceRole");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "UserRefreshToken");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "UserRefreshToken");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "UserRefreshToken");

            // DropColumn carries no existence check. If one of these columns was removed by hand
            // earlier, this statement fails and ends the rollback. The idempotent scripts EF Core
            // can generate only consult the migrations history table, so they would not skip a
            // single missing column either.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "UserDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "UserDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "UserDepartmentStation");

            // USER is a reserved word in T-SQL. EF Core wraps table and column names in square
            // brackets in the SQL it generates for these operations, so this table name works here
            // without any extra quoting in the call itself.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "User");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "User");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "User");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "TranslationOverwrites");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "TranslationOverwrites");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "TranslationOverwrites");

            // Only the three named columns disappear. The table's other columns, its rows and its
            // row count stay as they were. Foreign keys from other tables keep pointing at the
            // same rows, as long as none of these columns is part of the key they reference.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "TrainingSimulatorTimer");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "TrainingSimulatorTimer");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "TrainingSimulatorTimer");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SynchronizationSystemAssignments");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SynchronizationSystemAssignments");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SynchronizationSystemAssignments");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SynchronizationNodeLoads");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SynchronizationNodeLoads");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SynchronizationNodeLoads");

            // If any of the three columns belongs to a primary key or unique constraint, SQL
            // Server refuses the drop, and this call has no option to remove that constraint. Such
            // a key has to be gone before this statement runs, or the whole rollback fails here
            // and every earlier step is reverted.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SynchronizationMasterEvents");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SynchronizationMasterEvents");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SynchronizationMasterEvents");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SynchronizationMasterClientMissions");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SynchronizationMasterClientMissions");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SynchronizationMasterClientMissions");

            // Views, procedures and functions that name a dropped column are not checked at drop
            // time unless they were created with schema binding. A schema-bound view blocks the
            // drop. Any other such object stays in place and raises an invalid column name error
            // the next time it runs.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SynchronizationMasterClientDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SynchronizationMasterClientDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SynchronizationMasterClientDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SynchronizationMaster");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SynchronizationMaster");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SynchronizationMaster");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SynchronizationClientMissions");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SynchronizationClientMissions");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SynchronizationClientMissions");

            // The three drops on one table do not depend on each other, so their order inside the
            // table could change without affecting the result. The sequence across tables matters
            // in one way: it fixes the order in which locks are taken, and that decides how this
            // rollback interacts with concurrent sessions that lock several of these tables.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SynchronizationClientEvents");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SynchronizationClientEvents");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SynchronizationClientEvents");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SynchronizationClientAvailableDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SynchronizationClientAvailableDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SynchronizationClientAvailableDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SynchronizationClient");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SynchronizationClient");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SynchronizationClient");

            // Trace for one row: suppose it holds the values c, e and t in HubClusterId,
            // HubEntityId and HubTimestamp. After these three statements those values exist
            // nowhere in the database. Every other column of the row still holds exactly what it
            // held before Down started, and the row keeps its place in the table.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SymbolDefinitions");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SymbolDefinitions");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SymbolDefinitions");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Symbol");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Symbol");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Symbol");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Supplier");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Supplier");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Supplier");

            // Statistics that SQL Server created automatically on a column are dropped together
            // with it. Statistics created explicitly with CREATE STATISTICS on one of these
            // columns make the drop fail until they are removed, and the error names the
            // statistics object.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "StockItems");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "StockItems");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "StockItems");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SiteSetting");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SiteSetting");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SiteSetting");

            // DML triggers that reference a dropped column are not validated during the drop. They
            // stay defined on the table and fail with an invalid column name the next time an
            // insert, update or delete fires them.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SimulationWeather");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SimulationWeather");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SimulationWeather");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SimulationTimer");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SimulationTimer");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SimulationTimer");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SimulationMessageSender");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SimulationMessageSender");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SimulationMessageSender");

            // A full-text index that covers one of these columns also blocks the drop. SQL Server
            // requires the column to be taken out of the full-text index before ALTER TABLE can
            // remove it from the table, and this call does not do that.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SimulationMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SimulationMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SimulationMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SimulationMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SimulationMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SimulationMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SimulationMessage");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SimulationMessage");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SimulationMessage");

            // Each call here only appends a DropColumnOperation to the builder's operation list.
            // EF Core's migrator asks the SQL Server SQL generator for commands only after Down
            // returns. It then executes those commands in exactly the order the calls were made,
            // which is why the whole drop block precedes the renames.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SimulationInformation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SimulationInformation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SimulationInformation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SimulationEvent");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SimulationEvent");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SimulationEvent");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SentDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SentDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SentDocumentArchiveSynchronizationEvent");

            // Down runs only when the database is moved to a migration older than this one.
            // Examples are dotnet ef database update with an earlier migration name, or
            // IMigrator.Migrate with a target. A forward update never calls it, so none of these
            // drops happen while migrating up.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "SecurityToken");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "SecurityToken");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "SecurityToken");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "RoleResourceType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "RoleResourceType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "RoleResourceType");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "RoleDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "RoleDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "RoleDepartmentStation");

            // When several applied migrations are newer than the chosen target, EF Core calls
            // their Down methods from newest to oldest. This method therefore sees whatever schema
            // the Down methods of any newer migrations left behind, and its column names have to
            // match that schema.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "RoleActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "RoleActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "RoleActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceView");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceView");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceView");

            // Once every statement in Down has succeeded, EF Core deletes this migration's row
            // from the migrations history table in the same transaction. Updating to the same
            // earlier target again therefore does not repeat these drops, and a failed run leaves
            // the row in place.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceTypeDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceTypeDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceTypeDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceType");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceTelemetryData");

            // The rollback can also be produced as a SQL script by scripting from this migration
            // to an earlier one. The script contains each drop with its default-constraint lookup,
            // then the renames and the history-row delete, so it can be inspected or run by hand
            // in that order.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceStream");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceStream");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceStream");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceSpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceSpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceSpecialEquipment");

            // Sessions that still insert or update values in HubClusterId, HubEntityId or
            // HubTimestamp fail with an invalid column name from the moment this drop commits.
            // Every writer of these columns, on any connection, has to stop using them at the same
            // time the rollback is applied.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourcesFmsColors");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourcesFmsColors");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourcesFmsColors");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourcePositionHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourcePositionHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourcePositionHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceHistory");

            // A table that lacks any one of the three columns ends the whole rollback with an
            // error, because nothing here tests whether a column is absent. The names therefore
            // have to match the live schema of every listed table exactly before Down is run.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceGroupTemplateMember");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceGroupTemplateMember");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceGroupTemplateMember");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceGroupTemplateDevice");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceGroupTemplateDevice");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceGroupTemplateDevice");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceGroupTemplate");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceGroupTemplate");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceGroupTemplate");

            // Column names in these statements are compared under the collation that applies to
            // identifiers in the database. On a case-insensitive database, a stored name that
            // differs only in letter case still matches. On a case-sensitive one, the spelling has
            // to agree character for character or the drop reports a missing column.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceGroupNameHint");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceGroupNameHint");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceGroupNameHint");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceFMSHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceFMSHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceFMSHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceDeviceHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceDeviceHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceDeviceHistory");

            // Dropping columns does not renumber the remaining ones. Their column ids and their
            // relative order stay the same, so SELECT * returns the surviving columns in the same
            // sequence as before, just without the dropped ones.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Resource");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Resource");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Resource");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "RequestedMaterials");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "RequestedMaterials");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "RequestedMaterials");

            // The time a drop takes does not grow with the number of rows, because no row is
            // touched. What can make it slow is waiting for the schema-modification lock while
            // other sessions still hold locks on the table.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Report");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Report");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Report");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ReceivedDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ReceivedDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ReceivedDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "RadioChannel");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "RadioChannel");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "RadioChannel");

            // EF Core writes the dropped values to no log table and no file. The generated SQL
            // holds only the constraint lookup and the ALTER TABLE. If the data matters, it has to
            // be exported with a separate query before the rollback starts, because afterwards no
            // source for it remains.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "PredefinedResourceImportTypeMapping");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "PredefinedResourceImportTypeMapping");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "PredefinedResourceImportTypeMapping");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "PredefinedMessage");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "PredefinedMessage");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "PredefinedMessage");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "PredefinedEnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "PredefinedEnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "PredefinedEnforcementContact");

            // If a statement later in Down fails, the migration transaction undoes the drops
            // already applied to this table. The table is then left exactly as it was before Down
            // started, with its original columns and values in place.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "PlannedMessageSender");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "PlannedMessageSender");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "PlannedMessageSender");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "PlannedMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "PlannedMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "PlannedMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "PlannedMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "PlannedMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "PlannedMessageAttachment");

            // Extended properties attached to a dropped column are removed together with it.
            // Nothing is left behind in the catalog that would need cleaning up afterwards, and
            // nothing is kept for a column of the same name created later.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "PlannedMessage");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "PlannedMessage");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "PlannedMessage");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Picture");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Picture");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Picture");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Personnel");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Personnel");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Personnel");

            // Every listed table gets the same three drops. When a table is added to or taken out
            // of this list, all three calls have to move together. Leaving one behind would give
            // that table a different set of Hub columns after rollback than its neighbours.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "OrganogramTemplateMission");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "OrganogramTemplateMission");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "OrganogramTemplateMission");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "OrganogramAreaPredefinedData");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "OrganogramAreaPredefinedData");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "OrganogramAreaPredefinedData");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "OrganogramAreaMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "OrganogramAreaMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "OrganogramAreaMarkerHistory");

            // A drop fails when a foreign key from another table references the column. SQL Server
            // names the blocking constraint in its error message, and the migration transaction
            // rolls back every earlier step of Down, including drops on other tables.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "OrderedMaterials");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "OrderedMaterials");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "OrderedMaterials");

            // Worked count for this table: three DropColumn calls here and two RenameColumn calls
            // in the second block make five operations against the same table name. Each drop
            // expands in the generated SQL to a default-constraint lookup followed by the ALTER
            // TABLE.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MobileDeviceResource");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MobileDeviceResource");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MobileDeviceResource");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MobileDeviceDepartment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MobileDeviceDepartment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MobileDeviceDepartment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MobileDevice");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MobileDevice");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MobileDevice");

            // The three columns are removed outright, not renamed. After Down, no column of the
            // table holds their former values. The only Hub columns this method leaves on the
            // table are the two renamed in the second block.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResourceTargetPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResourceTargetPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResourceTargetPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResourceStatusHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResourceStatusHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResourceStatusHistory");

            // Each statement addresses one table and one column, so a failure message names
            // exactly which table and which column differ from what this method expects. That name
            // is the quickest way to find the blocking object or the deviating schema.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResourceStaticMapPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResourceStaticMapPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResourceStaticMapPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResourceStaticMapPosition");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResourceStaticMapPosition");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResourceStaticMapPosition");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResourceSSRResult");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResourceSSRResult");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResourceSSRResult");

            // The default-constraint drop and the column drop are separate statements, tied
            // together only by the migration transaction. If the column drop fails after its
            // default was removed, the transaction rollback restores the default. SQL Server's
            // handling of the single failed statement would not bring it back.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResourceSSRData");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResourceSSRData");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResourceSSRData");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResourcePersonnel");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResourcePersonnel");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResourcePersonnel");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResourceMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResourceMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResourceMarkerHistory");

            // The drop removes the values of every row in the table when the statement runs,
            // however many rows that is. No filter applies and no row is exempt, so the loss
            // covers old rows as much as recent ones.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResourceHistoryV2");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResourceHistoryV2");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResourceHistoryV2");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResourceExternalDataHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResourceExternalDataHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResourceExternalDataHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResourceExternalData");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResourceExternalData");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResourceExternalData");

            // A nonclustered index whose filter predicate mentions one of these columns blocks the
            // drop, just as an index keyed on it does. Such an index has to be removed before this
            // statement can succeed.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResourceAlarmDateHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResourceAlarmDateHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResourceAlarmDateHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionResource");

            // A column that appears only in the INCLUDE list of a nonclustered index is still a
            // dependency. SQL Server refuses to drop it while such an index exists, exactly as for
            // key columns.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionPriority");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionPriority");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionPriority");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionEquipmentResource");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionEquipmentResource");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionEquipmentResource");

            // EF Core applies the command timeout configured for the context to each migration
            // command. If a drop waits longer than that timeout on locks held by other sessions,
            // the command is cancelled and the whole rollback is undone by the transaction.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionEquipment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionEquipment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionEquipment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionEnforcementInformation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionEnforcementInformation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionEnforcementInformation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionDepartmentData");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionDepartmentData");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionDepartmentData");

            // EF Core invokes Down only for migrations its history table lists as applied. This
            // method therefore does not run against a database where this migration was never
            // applied, and its column names only have to match databases that were migrated
            // through it.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Mission");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Mission");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Mission");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageTypeReceiver");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageTypeReceiver");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageTypeReceiver");

            // If the connection is lost between two of the three drops, SQL Server rolls back the
            // open transaction. The table cannot be left with only part of the trio removed,
            // because nothing is committed before the end of Down.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageType");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageSubType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageSubType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageSubType");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageSender");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageSender");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageSender");

            // The drops on this table leave other tables' schemas alone. Work on unrelated tables
            // continues while the statement runs, except where it waits on locks the transaction
            // already holds on tables handled earlier in the list.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageRelation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageRelation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageRelation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageReceiverGroupMember");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageReceiverGroupMember");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageReceiverGroupMember");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageReceiverGroup");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageReceiverGroup");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageReceiverGroup");

            // SQL Server checks dependencies when the statement executes, not when the migration
            // is built. An index or constraint on one of these columns that was created outside
            // migrations is only discovered at this point, as an error at run time.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageNumber");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageNumber");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageNumber");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageMarkerHistory");

            // The compiler does not check table or column names, since they are plain strings. A
            // misspelled name surfaces only when the rollback runs, as a SQL error naming the
            // object it could not find.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageForTrainingSimulatorConnection");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageForTrainingSimulatorConnection");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageForTrainingSimulatorConnection");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageForTrainingSimulator");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageForTrainingSimulator");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageForTrainingSimulator");

            // Worked trace with a default: suppose only HubTimestamp has a default constraint. The
            // lookups for HubClusterId and HubEntityId find nothing and skip the constraint drop.
            // The lookup for HubTimestamp finds the default's name, drops that constraint, and
            // only then drops the column.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Message");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Message");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Message");

            // None of the three dropped names is reused by the renames below, which target HubId
            // and HubChangedByNode. Dropping these columns therefore frees no name that the second
            // block depends on, and the two blocks could not collide on a column name.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MaterialRequests");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MaterialRequests");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MaterialRequests");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MaterialRequestHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MaterialRequestHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MaterialRequestHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MaterialRequestDocument");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MaterialRequestDocument");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MaterialRequestDocument");

            // All drops for all tables finish before the first rename starts. If a rename fails,
            // the drops have already run inside the same transaction and are reverted together
            // with it, so a rename error never leaves columns dropped.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MapUserSetting");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MapUserSetting");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MapUserSetting");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MapSetting");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MapSetting");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MapSetting");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MapPredefinedLayerGroupLayer");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MapPredefinedLayerGroupLayer");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MapPredefinedLayerGroupLayer");

            // Each drop touches only its own table. A value stored in HubEntityId here is never
            // compared with or looked up in any other table. The same column name on different
            // tables is dropped independently.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MapPredefinedLayerGroup");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MapPredefinedLayerGroup");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MapPredefinedLayerGroup");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MapMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MapMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MapMarkerHistory");

            // Database-level DDL triggers for the ALTER_TABLE event fire once for each of these
            // statements. A DDL trigger that rolls back its transaction would abort the entire
            // Down at this point.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MapMarker");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MapMarker");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MapMarker");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MapLinkedMap");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MapLinkedMap");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MapLinkedMap");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MapLayer");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MapLayer");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MapLayer");

            // The account running the rollback needs ALTER permission on every listed table.
            // Missing permission on one table fails the migration at that table. Earlier tables
            // were already changed inside the transaction, which then rolls them back.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MapHistoricalVersion");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MapHistoricalVersion");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MapHistoricalVersion");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MapEventBuffer");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MapEventBuffer");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MapEventBuffer");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MapEvent");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MapEvent");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MapEvent");

            // DropColumn returns an operation builder that this method does not use. No
            // annotations are added, so the SQL Server generator emits its default drop SQL,
            // including the default-constraint lookup, for every column.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "MapElement");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "MapElement");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "MapElement");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Map");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Map");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Map");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Logo");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Logo");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Logo");

            // A computed column whose expression uses one of these columns blocks the drop. SQL
            // Server lists it among the dependent objects in the error, and the rollback stops
            // there with nothing committed.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LardisConfiguration");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LardisConfiguration");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LardisConfiguration");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectType");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectShareConfiguration");

            // Running the rollback first against a restored copy of the database shows every
            // dependency error without touching the live data. Each error names the blocking
            // object, and nothing is committed before the run fails.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectRescueWard");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectRescueWard");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectRescueWard");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectPreventiveFPDistributor");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectPreventiveFPDistributor");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectPreventiveFPDistributor");

            // The schema change invalidates cached query plans for statements against this table.
            // Statements that still name a dropped column fail when they are recompiled, instead
            // of reusing an older plan.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectPreventiveFP");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectPreventiveFP");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectPreventiveFP");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectManagerTaskNoteHint");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectManagerTaskNoteHint");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectManagerTaskNoteHint");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectManagerTaskAttachment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectManagerTaskAttachment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectManagerTaskAttachment");

            // An open transaction in another session that holds even a shared lock on this table
            // delays the drop. The schema-modification lock is incompatible with every other lock
            // on the table, so the statement waits until that transaction ends.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectManagerTask");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectManagerTask");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectManagerTask");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectHazardInnerItem");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectHazardInnerItem");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectHazardInnerItem");

            // Readers using NOLOCK or READ UNCOMMITTED are blocked too. They still take a
            // schema-stability lock, and that conflicts with the schema-modification lock this
            // statement needs.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectHazard");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectHazard");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectHazard");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectFireDepartmentOtherItem");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectFireDepartmentOtherItem");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectFireDepartmentOtherItem");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectFireDepartment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectFireDepartment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectFireDepartment");

            // A snapshot-isolation transaction that started before this drop and touches the table
            // after it commits fails with an error about a DDL change to the object, because its
            // snapshot predates the new schema.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectEquipmentHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectEquipmentHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectEquipmentHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectEquipment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectEquipment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectEquipment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectDocumentType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectDocumentType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectDocumentType");

            // The transaction log keeps every catalog change of Down until the commit. Log space
            // used by the rollback cannot be reused until the whole method finishes, however many
            // tables it covers.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectDocument");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectDocument");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectDocument");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectContactIncidentPerson");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectContactIncidentPerson");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectContactIncidentPerson");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectContactEntry");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectContactEntry");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectContactEntry");

            // Named arguments make the column and the table explicit. Passing the two strings the
            // other way round would still compile, but would then ask SQL Server for a table named
            // after the column and fail at run time.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectContact");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectContact");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectContact");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObjectCategory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObjectCategory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObjectCategory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "LandmarkObject");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "LandmarkObject");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "LandmarkObject");

            // Worked trace with a dependent index: if an index covers HubEntityId, this statement
            // raises an error naming that index. The transaction rolls back and the history row
            // stays in place, so EF Core still treats the migration as applied.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Filter");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Filter");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Filter");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ExternalOrderItem");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ExternalOrderItem");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ExternalOrderItem");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ExternalOrderDocument");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ExternalOrderDocument");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ExternalOrderDocument");

            // A failed rollback leaves the migration recorded as applied. Once the blocking object
            // is removed, running the same update command again starts Down over from its first
            // statement, not from the table that failed.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ExternalOrder");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ExternalOrder");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ExternalOrder");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "EventDispatches");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "EventDispatches");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "EventDispatches");

            // Other sessions cannot slip a write into a column between two drops, because the
            // schema-modification lock blocks them until commit. Their statements run either
            // before Down starts or after it has finished.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "EntityExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "EntityExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "EntityExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "EnforcementTask");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "EnforcementTask");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "EnforcementTask");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "EnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "EnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "EnforcementContact");

            // If one of these columns were part of the clustered index key, the drop would fail
            // like any other key dependency. On a heap, only nonclustered indexes and constraints
            // can block it.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Email");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Email");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Email");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ElsMissionTakeOverHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ElsMissionTakeOverHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ElsMissionTakeOverHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "DocumentArchiveShare");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "DocumentArchiveShare");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "DocumentArchiveShare");

            // The drop changes the table for every connection, not only for EF Core. Any other
            // program reading these columns from the same database is affected at the same moment.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "DocumentArchiveProcessingQueue");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "DocumentArchiveProcessingQueue");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "DocumentArchiveProcessingQueue");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "DistrictDistance");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "DistrictDistance");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "DistrictDistance");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "District");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "District");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "District");

            // References made through dynamic SQL or synonyms do not show up in SQL Server's
            // dependency check. Such code is not reported by this drop and fails only when it next
            // runs.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "DepartmentStationActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "DepartmentStationActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "DepartmentStationActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "DepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "DepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "DepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "DepartmentSetting");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "DepartmentSetting");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "DepartmentSetting");

            // IDENTITY or ROWGUIDCOL settings on a dropped column vanish with it. No seed,
            // increment or GUID marker is left behind on the table.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "DatabaseEventLog");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "DatabaseEventLog");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "DatabaseEventLog");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "DamageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "DamageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "DamageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Damage");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Damage");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Damage");

            // SQL Server does not allow dropping the last remaining column of a table. One of
            // these statements would fail if the trio were all the table still had, since a table
            // keeps at least one column.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "CrmTimelineEvent");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "CrmTimelineEvent");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "CrmTimelineEvent");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "CrmTask");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "CrmTask");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "CrmTask");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "CrmShiftScheduleRole");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "CrmShiftScheduleRole");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "CrmShiftScheduleRole");

            // The drop changes neither the table's row or page compression option nor the
            // filegroup it is stored on. Only the set of columns differs afterwards.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "CrmShiftScheduleEntry");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "CrmShiftScheduleEntry");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "CrmShiftScheduleEntry");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "CrmShiftSchedule");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "CrmShiftSchedule");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "CrmShiftSchedule");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "CrmShiftDefinition");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "CrmShiftDefinition");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "CrmShiftDefinition");

            // Each DropColumn yields its own commands, so a failure is tied to exactly one column.
            // An error never spans two columns of the same table, which keeps diagnosis to one
            // name at a time.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Counties");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Counties");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Counties");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "CommunicationDevice");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "CommunicationDevice");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "CommunicationDevice");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ColorEntity");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ColorEntity");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ColorEntity");

            // A table's partitioning column cannot be dropped. If one of these columns were used
            // by a partition scheme on this table, SQL Server would refuse the drop, so none of
            // the trio may serve as a partitioning key.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "City");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "City");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "City");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "BranemexAgentStatus");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "BranemexAgentStatus");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "BranemexAgentStatus");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Checklist");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Checklist");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Checklist");

            // Each table appears in this block once, with three drops. A table listed twice would
            // fail on its second drop of the same column, because the first already removed it.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Blacklist");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Blacklist");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Blacklist");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "AwareMappings");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "AwareMappings");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "AwareMappings");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ApplicationState");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ApplicationState");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ApplicationState");

            // The migration asks for no confirmation and offers no dry run. Once an update command
            // targets an earlier migration, these drops execute immediately and in sequence.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ApplicationEventLog");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ApplicationEventLog");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ApplicationEventLog");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "AlarmKeyword");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "AlarmKeyword");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "AlarmKeyword");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "AlarmDetail");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "AlarmDetail");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "AlarmDetail");

            // If a dropped column held large values stored outside the row, those pages also stay
            // allocated after the drop. Space is released only by later maintenance such as a
            // rebuild, not by this statement.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "Address");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "Address");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "Address");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ActiveDirectoryUserCache");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ActiveDirectoryUserCache");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ActiveDirectoryUserCache");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ActiveDirectoryGroupCache");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ActiveDirectoryGroupCache");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ActiveDirectoryGroupCache");

            // After the last statements of this block, no listed table carries any of the three
            // dropped names. The second block then renames columns whose names none of these drops
            // touched.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "ActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "ActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "ActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                table: "AbbreviationDescription");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                table: "AbbreviationDescription");

            // This is the last drop, and every operation from here on is a rename. A failure in
            // the renames still loses no dropped column, because the transaction brings all of
            // them back.
            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                table: "AbbreviationDescription");

            // The rename block gives two surviving columns on each table their earlier names. EF
            // Core's SQL Server generator emits each RenameColumn as EXEC sp_rename with the
            // qualified column, the new name and the object type COLUMN. Only the name changes,
            // and the column's values stay where they are.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "VideoStreamUrl",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "VideoStreamUrl",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "VictimTriageLocation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "VictimTriageLocation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "VictimTriageHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "VictimTriageHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "VictimTelemetryData",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "VictimTelemetryData",
                newName: "HubChangedByNode");

            // sp_rename keeps the column's data, type, nullability, default constraint and
            // position in the table. No row is rewritten, so once its lock is granted the rename
            // takes about as long on an empty table as on a full one.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "VictimParameters",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "VictimParameters",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "VictimObservationHint",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "VictimObservationHint",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "VictimMarkerHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "VictimMarkerHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "VictimInjuryPoint",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "VictimInjuryPoint",
                newName: "HubChangedByNode");

            // The rename fails if the table already has a column named HubId, because column names
            // must be unique within a table. Nothing in this method drops or tests for such a
            // column before renaming.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "VictimHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "VictimHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "VictimFavouriteForRole",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "VictimFavouriteForRole",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "VictimDiagnoseHint",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "VictimDiagnoseHint",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Victim",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Victim",
                newName: "HubChangedByNode");

            // The source column has to exist. If HubSourceNode is missing, sp_rename raises an
            // error, and the migration transaction undoes this statement and every earlier one,
            // including all the drops of the first block.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "UserTypeActiveDirectoryGroup",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "UserTypeActiveDirectoryGroup",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "UserSetting",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "UserSetting",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "UserRole",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "UserRole",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "UserResourceType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "UserResourceType",
                newName: "HubChangedByNode");

            // The two renames on a table are independent. Neither new name equals any source name,
            // so running the HubPropagationId rename first would produce the same schema.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "UserResourceRole",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "UserResourceRole",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "UserRefreshToken",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "UserRefreshToken",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "UserDepartmentStation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "UserDepartmentStation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "User",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "User",
                newName: "HubChangedByNode");

            // Trace for one row: a value s stored under HubSourceNode and a value p stored under
            // HubPropagationId are afterwards read as HubId = s and HubChangedByNode = p, with
            // type and content unchanged.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "TranslationOverwrites",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "TranslationOverwrites",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "TrainingSimulatorTimer",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "TrainingSimulatorTimer",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SynchronizationSystemAssignments",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SynchronizationSystemAssignments",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SynchronizationNodeLoads",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SynchronizationNodeLoads",
                newName: "HubChangedByNode");

            // Indexes and constraints whose names contain the old column name keep those names
            // after the rename. They go on working, because SQL Server binds them to the column's
            // internal id rather than to its name.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SynchronizationMasterEvents",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SynchronizationMasterEvents",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SynchronizationMasterClients",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SynchronizationMasterClients",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SynchronizationMasterClientMissions",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SynchronizationMasterClientMissions",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SynchronizationMasterClientDepartmentStation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SynchronizationMasterClientDepartmentStation",
                newName: "HubChangedByNode");

            // sp_rename does not rewrite views, procedures, functions or triggers whose text
            // mentions HubSourceNode or HubPropagationId. They fail with an invalid column name
            // until their text uses the new names.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SynchronizationMaster",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SynchronizationMaster",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SynchronizationClientMissions",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SynchronizationClientMissions",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SynchronizationClientEvents",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SynchronizationClientEvents",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SynchronizationClientAvailableDepartmentStation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SynchronizationClientAvailableDepartmentStation",
                newName: "HubChangedByNode");

            // sp_rename prints a caution that renaming an object can break scripts and stored
            // procedures. The message appears in the migration output for each rename and does not
            // indicate a failure.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SynchronizationClient",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SynchronizationClient",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SymbolDefinitions",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SymbolDefinitions",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Symbol",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Symbol",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Supplier",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Supplier",
                newName: "HubChangedByNode");

            // Foreign keys that include a renamed column keep enforcing the same relationship,
            // since they refer to the column by id. Only the name shown in their definition
            // changes.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "StockItems",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "StockItems",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SpecialEquipment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SpecialEquipment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SiteSetting",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SiteSetting",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SimulationWeather",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SimulationWeather",
                newName: "HubChangedByNode");

            // Column-level permissions and extended properties stay attached to a renamed column,
            // because both belong to the column itself and not to its name.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SimulationTimer",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SimulationTimer",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SimulationMessageSender",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SimulationMessageSender",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SimulationMessageReceiver",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SimulationMessageReceiver",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SimulationMessageAttachment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SimulationMessageAttachment",
                newName: "HubChangedByNode");

            // As with the drops, no schema is given. sp_rename receives the table and column
            // without a schema prefix, and SQL Server resolves the table in the caller's default
            // schema.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SimulationMessage",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SimulationMessage",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SimulationInformation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SimulationInformation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SimulationEvent",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SimulationEvent",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SentDocumentArchiveSynchronizationEvent",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SentDocumentArchiveSynchronizationEvent",
                newName: "HubChangedByNode");

            // Renames take a schema-modification lock on the table, as the drops do. Inside the
            // migration transaction, that lock lasts until the last statement of Down commits.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "SecurityToken",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "SecurityToken",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "RoleResourceType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "RoleResourceType",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "RoleDepartmentStation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "RoleDepartmentStation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "RoleActiveDirectoryGroup",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "RoleActiveDirectoryGroup",
                newName: "HubChangedByNode");

            // The new name is passed without brackets because sp_rename takes it literally.
            // Brackets written into the new name would become part of the column's name.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Role",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Role",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceView",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceView",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceTypeDepartmentStation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceTypeDepartmentStation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceType",
                newName: "HubChangedByNode");

            // Unlike the drops above, a rename keeps every stored value. These two columns come
            // through the rollback with their content, while the three dropped ones lost theirs.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceTelemetryData",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceTelemetryData",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceStreamUrl",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceStreamUrl",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceStream",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceStream",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceSpecialEquipment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceSpecialEquipment",
                newName: "HubChangedByNode");

            // Worked count: each table passes through exactly two renames here. Of the five Hub
            // names this method handles per table, two remain afterwards: HubId and
            // HubChangedByNode.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourcesFmsColors",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourcesFmsColors",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourcePositionHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourcePositionHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceGroupTemplateMember",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceGroupTemplateMember",
                newName: "HubChangedByNode");

            // Statistics on a renamed column stay valid and are still used by the optimizer. Their
            // names are kept, even when they embed the old column name.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceGroupTemplateDevice",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceGroupTemplateDevice",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceGroupTemplate",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceGroupTemplate",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceGroupNameHint",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceGroupNameHint",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceFMSHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceFMSHistory",
                newName: "HubChangedByNode");

            // A misspelled new name does not fail. sp_rename accepts any valid identifier not
            // already used in the table, so the column would simply end up under the wrong name.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceDeviceHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceDeviceHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ResourceDevice",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ResourceDevice",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Resource",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Resource",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "RequestedMaterials",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "RequestedMaterials",
                newName: "HubChangedByNode");

            // If the two new names were swapped between the calls, the values from HubSourceNode
            // would appear as HubChangedByNode and the other way round. The pairing written here
            // alone decides which values end up under which name.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Report",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Report",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "RadioChannel",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "RadioChannel",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "PredefinedResourceImportTypeMapping",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "PredefinedResourceImportTypeMapping",
                newName: "HubChangedByNode");

            // The old name is looked up under the collation that applies to identifiers. On a
            // case-sensitive database, a stored name that differs in letter case makes sp_rename
            // report that it cannot find the object.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "PredefinedMessage",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "PredefinedMessage",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "PredefinedEnforcementContact",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "PredefinedEnforcementContact",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "PlannedMessageSender",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "PlannedMessageSender",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "PlannedMessageReceiver",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "PlannedMessageReceiver",
                newName: "HubChangedByNode");

            // sp_rename needs ALTER permission on the table. The account running the rollback
            // therefore needs schema-change rights on each listed table during both blocks, not
            // only during the drops.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "PlannedMessageAttachment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "PlannedMessageAttachment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "PlannedMessage",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "PlannedMessage",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Picture",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Picture",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Personnel",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Personnel",
                newName: "HubChangedByNode");

            // Each rename runs as its own command. If the connection drops in the middle of the
            // block, SQL Server rolls back the open transaction, and the table keeps HubSourceNode
            // and HubPropagationId as well as the three dropped columns.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "OrganogramTemplateMission",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "OrganogramTemplateMission",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "OrganogramAreaPredefinedData",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "OrganogramAreaPredefinedData",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "OrganogramAreaMarkerHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "OrganogramAreaMarkerHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "OrganogramAreaHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "OrganogramAreaHistory",
                newName: "HubChangedByNode");

            // A default constraint bound to the renamed column stays bound and keeps its name. It
            // goes on supplying values for HubId or HubChangedByNode on inserts that omit them.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "OrganogramArea",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "OrganogramArea",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "OrderedMaterials",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "OrderedMaterials",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MobileDeviceResource",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MobileDeviceResource",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MobileDeviceDepartment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MobileDeviceDepartment",
                newName: "HubChangedByNode");

            // No data pages change, so a rename writes only catalog updates to the transaction
            // log. The size of the table has no effect on the log volume it produces.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MobileDevice",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MobileDevice",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionShareConfiguration",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionShareConfiguration",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResourceTargetPositionHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResourceTargetPositionHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResourceStatusHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResourceStatusHistory",
                newName: "HubChangedByNode");

            // A primary key, unique constraint or unique index that includes the renamed column
            // stays in force under the new name. Uniqueness is not rechecked, because no stored
            // value changes.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResourceStaticMapPositionHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResourceStaticMapPositionHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResourceStaticMapPosition",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResourceStaticMapPosition",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResourceSSRResult",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResourceSSRResult",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResourceSSRData",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResourceSSRData",
                newName: "HubChangedByNode");

            // DML triggers on this table do not fire for sp_rename, since no row is inserted,
            // updated or deleted. Any history such triggers keep records nothing for the rollback.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResourcePersonnel",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResourcePersonnel",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResourceMarkerHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResourceMarkerHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResourceHistoryV2",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResourceHistoryV2",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResourceExternalDataHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResourceExternalDataHistory",
                newName: "HubChangedByNode");

            // Database-level DDL triggers for the RENAME event fire for each call. A DDL trigger
            // that rolls back would abort the entire Down, drops included.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResourceExternalData",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResourceExternalData",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResourceDevice",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResourceDevice",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResourceAlarmDateHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResourceAlarmDateHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionResource",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionResource",
                newName: "HubChangedByNode");

            // Running Down a second time on the same database would already fail at the first
            // drop, since the trio is gone. It would fail here too, because HubSourceNode no
            // longer exists after the first run.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionPriority",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionPriority",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionEquipmentResource",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionEquipmentResource",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionEquipment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionEquipment",
                newName: "HubChangedByNode");

            // RenameColumnOperation records only the table, the old name and the new name. The SQL
            // Server generator needs nothing about the column's definition to emit sp_rename, so
            // the type is neither restated nor altered.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionEnforcementInformation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionEnforcementInformation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionDepartmentData",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionDepartmentData",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MissionChecklistState",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MissionChecklistState",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Mission",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Mission",
                newName: "HubChangedByNode");

            // The schema change invalidates cached plans for statements that use the old names.
            // Such statements fail on recompilation instead of running against a stale plan.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageTypeReceiver",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageTypeReceiver",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageType",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageSubType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageSubType",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageSender",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageSender",
                newName: "HubChangedByNode");

            // Any session still reading or writing HubSourceNode or HubPropagationId fails as soon
            // as the rename commits. Statements using HubId and HubChangedByNode start to succeed
            // at that same moment.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageRelation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageRelation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageReceiverGroupMember",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageReceiverGroupMember",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageReceiverGroup",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageReceiverGroup",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageReceiver",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageReceiver",
                newName: "HubChangedByNode");

            // An IDENTITY property on a renamed column stays in place with its seed and increment.
            // sp_rename changes nothing but the name.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageNumber",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageNumber",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageMarkerHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageMarkerHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageForTrainingSimulatorConnection",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageForTrainingSimulatorConnection",
                newName: "HubChangedByNode");

            // The column keeps its ordinal position, so positional readers and SELECT * see the
            // renamed column where the old one used to be.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageForTrainingSimulator",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageForTrainingSimulator",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageFavouriteForRole",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageFavouriteForRole",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MessageAttachment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MessageAttachment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Message",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Message",
                newName: "HubChangedByNode");

            // A snapshot-isolation transaction that began before the rename and touches the table
            // afterwards fails with an error about a DDL change, just as it does after a drop.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MaterialRequests",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MaterialRequests",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MaterialRequestHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MaterialRequestHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MaterialRequestDocument",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MaterialRequestDocument",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MapUserSetting",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MapUserSetting",
                newName: "HubChangedByNode");

            // Readers under NOLOCK are blocked by the rename as well, because their
            // schema-stability lock conflicts with the schema-modification lock that sp_rename
            // takes.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MapSetting",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MapSetting",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MapPredefinedLayerGroupLayer",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MapPredefinedLayerGroupLayer",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MapPredefinedLayerGroup",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MapPredefinedLayerGroup",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MapPredefinedLayer",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MapPredefinedLayer",
                newName: "HubChangedByNode");

            // If another session holds any lock on the table, the rename waits for it. A long wait
            // can exceed the context's command timeout, which cancels the command and rolls back
            // all of Down.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MapMarkerHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MapMarkerHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MapMarker",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MapMarker",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MapLinkedMap",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MapLinkedMap",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MapLayer",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MapLayer",
                newName: "HubChangedByNode");

            // SQL Server does not track dependencies through dynamic SQL or synonyms, so sp_rename
            // gives no warning about such code. That code fails when it next runs with the old
            // names.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MapHistoricalVersion",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MapHistoricalVersion",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MapEventBuffer",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MapEventBuffer",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MapEvent",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MapEvent",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "MapElement",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "MapElement",
                newName: "HubChangedByNode");

            // Trace across both blocks for one table: before Down its Hub columns are
            // HubClusterId, HubEntityId, HubTimestamp, HubSourceNode and HubPropagationId. The
            // drops leave the last two, and these renames turn them into HubId and
            // HubChangedByNode.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Map",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Map",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Logo",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Logo",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LardisConfiguration",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LardisConfiguration",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectType",
                newName: "HubChangedByNode");

            // The rename does not convert the column's type. Whatever type HubSourceNode had is
            // HubId's type afterwards, so any reader of HubId meets that type.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectShareConfiguration",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectShareConfiguration",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectRescueWard",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectRescueWard",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectRescue",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectRescue",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectPreventiveFPDistributor",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectPreventiveFPDistributor",
                newName: "HubChangedByNode");

            // The compiler cannot check the names in these strings. A missing table or column here
            // surfaces only at run time, as a SQL error from sp_rename naming the object it could
            // not resolve.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectPreventiveFP",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectPreventiveFP",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectManagerTaskNoteHint",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectManagerTaskNoteHint",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectManagerTaskAttachment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectManagerTaskAttachment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectManagerTask",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectManagerTask",
                newName: "HubChangedByNode");

            // New names must be valid SQL Server identifiers of at most 128 characters. HubId and
            // HubChangedByNode meet that, and sp_rename would reject a longer or invalid name with
            // an error.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectHazardInnerItem",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectHazardInnerItem",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectHazard",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectHazard",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectFireDepartmentOtherItem",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectFireDepartmentOtherItem",
                newName: "HubChangedByNode");

            // Each table appears once in this block. A table listed twice would fail on its second
            // rename, since HubSourceNode no longer exists after the first.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectFireDepartment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectFireDepartment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectEquipmentHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectEquipmentHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectEquipment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectEquipment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectDocumentType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectDocumentType",
                newName: "HubChangedByNode");

            // After a failure anywhere in this block, EF Core keeps the migration recorded as
            // applied. Once the cause is removed, the same update command runs Down again from its
            // first drop.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectDocument",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectDocument",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectContactIncidentPerson",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectContactIncidentPerson",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectContactEntry",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectContactEntry",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectContact",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectContact",
                newName: "HubChangedByNode");

            // When other programs share the database, the rename affects all of them at once. It
            // changes the table itself, not only EF Core's view of it.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObjectCategory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObjectCategory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "LandmarkObject",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "LandmarkObject",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Filter",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Filter",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ExternalOrderItem",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ExternalOrderItem",
                newName: "HubChangedByNode");

            // The renames come after all drops, so a rename error leaves nothing half-done only
            // because of the transaction. The drops already executed are reverted together with
            // every earlier rename.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ExternalOrderDocument",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ExternalOrderDocument",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ExternalOrder",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ExternalOrder",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ExtendedProperty",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ExtendedProperty",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "EventDispatches",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "EventDispatches",
                newName: "HubChangedByNode");

            // The migrations history row is removed only after the final rename succeeds, so a
            // partial run is never recorded as rolled back.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "EntityExtendedProperty",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "EntityExtendedProperty",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "EnforcementTask",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "EnforcementTask",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "EnforcementContact",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "EnforcementContact",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Email",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Email",
                newName: "HubChangedByNode");

            // Each rename is a separate EXEC sp_rename command. The second call on a table finds
            // the schema lock already held by the same transaction and does not wait for it again.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ElsMissionTakeOverHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ElsMissionTakeOverHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "DocumentArchiveShare",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "DocumentArchiveShare",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "DocumentArchiveProcessingQueue",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "DocumentArchiveProcessingQueue",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "DistrictDistance",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "DistrictDistance",
                newName: "HubChangedByNode");

            // A scripted rollback turns each of these calls into a standalone EXEC sp_rename
            // statement. Someone running the script by hand has to keep them in the same order,
            // after the drops before them.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "District",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "District",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "DepartmentStationActiveDirectoryGroup",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "DepartmentStationActiveDirectoryGroup",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "DepartmentStation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "DepartmentStation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "DepartmentSetting",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "DepartmentSetting",
                newName: "HubChangedByNode");

            // No rename depends on another table. A failure on this table points to no problem
            // elsewhere; it only means this table's column set differs from what Down expects.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "DatabaseEventLog",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "DatabaseEventLog",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "DamageMarkerHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "DamageMarkerHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Damage",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Damage",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "CrmTimelineEvent",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "CrmTimelineEvent",
                newName: "HubChangedByNode");

            // The rename leaves an index's sort order, fill factor and compression unchanged. The
            // only visible difference in index metadata is the column name listed for it.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "CrmTask",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "CrmTask",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "CrmShiftScheduleRole",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "CrmShiftScheduleRole",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "CrmShiftScheduleEntry",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "CrmShiftScheduleEntry",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "CrmShiftSchedule",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "CrmShiftSchedule",
                newName: "HubChangedByNode");

            // Auditing or event capture set up for schema changes records one rename event per
            // call here. A rollback therefore shows up in such logs as two renames per table,
            // after the drops.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "CrmShiftDefinition",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "CrmShiftDefinition",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Counties",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Counties",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "CommunicationDevice",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "CommunicationDevice",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ColorEntity",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ColorEntity",
                newName: "HubChangedByNode");

            // A check constraint on a renamed column keeps being enforced under the new name.
            // Existing rows are not re-evaluated, because no value changes.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "City",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "City",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "BranemexAgentStatus",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "BranemexAgentStatus",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Checklist",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Checklist",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Blacklist",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Blacklist",
                newName: "HubChangedByNode");

            // Worked trace for a failure at this point: if this table's name HubId is already
            // taken, sp_rename raises an error. The transaction reverts every drop and rename
            // before it, and the history row stays, so a new run after the name is freed starts at
            // the first drop.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "AwareMappings",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "AwareMappings",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ApplicationState",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ApplicationState",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ApplicationEventLog",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ApplicationEventLog",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "AlarmKeyword",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "AlarmKeyword",
                newName: "HubChangedByNode");

            // Renaming does not move the column between filegroups or partitions. Large values
            // stored out of row stay exactly where they are.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "AlarmDetail",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "AlarmDetail",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "Address",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "Address",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ActiveDirectoryUserCache",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ActiveDirectoryUserCache",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ActiveDirectoryGroupCache",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ActiveDirectoryGroupCache",
                newName: "HubChangedByNode");

            // The last tables of the block follow. When the final rename finishes, EF Core deletes
            // this migration's history row and commits the transaction, which releases the
            // schema-modification locks on every listed table.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "ActiveDirectoryGroup",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "ActiveDirectoryGroup",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                table: "AbbreviationDescription",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                table: "AbbreviationDescription",
                newName: "HubChangedByNode");
        }
    }
}
