using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <summary>
    /// Columns follow the entities: the two administrative department station link tables get
    /// the columns of SitedEntity, MissionChecklistItem, SynchronizationNodeLoads and
    /// SynchronizationSystemAssignments take the names their entities map, Role.Functions holds a
    /// long and the synchronization events' Headers a list.
    /// </summary>
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260930120003_AlignColumnsWithEntities")]
    public partial class AlignColumnsWithEntities : Migration
    {
        private static readonly string[] LinkTables =
        {
            "ResourceAdministrativeDepartmentStation",
            "ResourceGroupTemplateAdministrativeDepartmentStation"
        };

        private static readonly string[] DateColumns =
        {
            "DateCreated",
            "DateModified",
            "DateInsertedInDatabase",
            "DateUpdatedInDatabase"
        };

        private static readonly string[] HubColumns =
        {
            "HubClusterId",
            "HubPropagationId",
            "HubSourceNode",
            "HubOwnerNode",
            "HubShareId",
            "HubEntityId"
        };

        // Headers is a List<string>, which PostgreSQL keeps as text[].
        private static readonly string[] EventTables =
        {
            "SynchronizationMasterEvents",
            "SynchronizationClientEvents",
            "SentDocumentArchiveSynchronizationEvent"
        };

        // Old name, entity name; the types stay as they are.
        private static readonly (string Table, string Old, string New)[] Renames =
        {
            ("MissionChecklistItem", "Text", "Name"),
            ("MissionChecklistItem", "Boolean", "IsChecked"),
            ("SynchronizationNodeLoads", "DataBase", "Name"),
            ("SynchronizationNodeLoads", "CountMessage", "CurrentLoad"),
            ("SynchronizationNodeLoads", "ReportDate", "LastRabbitMqConnection"),
            ("SynchronizationNodeLoads", "CurrentDate", "LastDatabaseConnection"),
            ("SynchronizationNodeLoads", "Text", "IsPrimaryNode"),
            ("SynchronizationNodeLoads", "CreationDate", "DateCreated"),
            ("SynchronizationNodeLoads", "LastChangeDate", "DateModified"),
            ("SynchronizationNodeLoads", "CreateBy", "DateInsertedInDatabase"),
            ("SynchronizationNodeLoads", "LastChangeBy", "DateUpdatedInDatabase"),
            ("SynchronizationSystemAssignments", "SiteName", "Node"),
            ("SynchronizationSystemAssignments", "ClientId", "ClientName"),
            ("SynchronizationSystemAssignments", "IsActive", "Consume"),
            ("SynchronizationSystemAssignments", "CreationDate", "DateCreated"),
            ("SynchronizationSystemAssignments", "LastChangeDate", "DateModified"),
            ("SynchronizationSystemAssignments", "CreateBy", "DateInsertedInDatabase"),
            ("SynchronizationSystemAssignments", "LastChangeBy", "DateUpdatedInDatabase")
        };

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            foreach (var table in LinkTables)
            {
                migrationBuilder.AddColumn<Guid>(name: "Id", schema: "public", table: table, type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()");

                foreach (var column in DateColumns)
                {
                    migrationBuilder.AddColumn<DateTime>(name: column, schema: "public", table: table, type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'");
                }

                foreach (var column in HubColumns)
                {
                    migrationBuilder.AddColumn<string>(name: column, schema: "public", table: table, type: "character varying(255)", maxLength: 255, nullable: true);
                }

                migrationBuilder.AddColumn<DateTimeOffset>(name: "HubTimestamp", schema: "public", table: table, type: "timestamp with time zone", nullable: true);
            }

            // The rows that SetAllAdminDepsAndNeedUpdateForResources inserted carry their resource's site.
            migrationBuilder.AlterColumn<Guid>(name: "SiteId", schema: "public", table: "ResourceAdministrativeDepartmentStation", type: "uuid", nullable: false, oldClrType: typeof(Guid), oldType: "uuid", oldNullable: true);

            foreach (var (table, oldName, newName) in Renames)
            {
                migrationBuilder.RenameColumn(name: oldName, schema: "public", table: table, newName: newName);
            }

            // RoleFunctionEnum is a long: its flags from 0x80000000 on do not fit an integer.
            migrationBuilder.AlterColumn<long>(name: "Functions", schema: "public", table: "Role", type: "bigint", nullable: false, oldClrType: typeof(int), oldType: "integer");

            foreach (var table in EventTables)
            {
                // PostgreSQL takes text into text[] only with USING; Npgsql stored the lists as array literals.
                migrationBuilder.Sql($@"ALTER TABLE public.""{table}"" ALTER COLUMN ""Headers"" TYPE text[] USING ""Headers""::text[];");
            }
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            foreach (var table in EventTables)
            {
                migrationBuilder.AlterColumn<string>(name: "Headers", schema: "public", table: table, type: "text", nullable: true, oldClrType: typeof(List<string>), oldType: "text[]", oldNullable: true);
            }

            migrationBuilder.AlterColumn<int>(name: "Functions", schema: "public", table: "Role", type: "integer", nullable: false, oldClrType: typeof(long), oldType: "bigint");

            foreach (var (table, oldName, newName) in Renames)
            {
                migrationBuilder.RenameColumn(name: newName, schema: "public", table: table, newName: oldName);
            }

            migrationBuilder.AlterColumn<Guid>(name: "SiteId", schema: "public", table: "ResourceAdministrativeDepartmentStation", type: "uuid", nullable: true, oldClrType: typeof(Guid), oldType: "uuid");

            foreach (var table in LinkTables)
            {
                foreach (var column in DateColumns.Concat(HubColumns).Append("HubTimestamp").Append("Id"))
                {
                    migrationBuilder.DropColumn(name: column, schema: "public", table: table);
                }
            }
        }
    }
}
