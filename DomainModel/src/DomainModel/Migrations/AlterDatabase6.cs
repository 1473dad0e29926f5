/*
 * Reverses a schema step on a SQL Server database through EF Core's MigrationBuilder. Down first
 * runs a raw SQL script, then drops columns and tables, re-adds older Victim columns and makes
 * three enum columns required again. It then recreates two tables with their indexes and foreign
 * keys, adjusts MapPredefinedLayer and drops two document tables. The builder queues the
 * operations and runs them in the order written, so later steps rely on earlier ones: indexes and
 * foreign keys are added only after the columns and tables they cover exist.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
#pragma warning disable IDE1006 // Benennungsstile
    public partial class AlterDatabase6 : Migration
#pragma warning restore IDE1006 // Benennungsstile
    {
        /// <summary>
        /// Rolls the schema back. Steps that only drop columns or tables destroy their data, and
        /// the re-added columns start empty or at their defaults, so this rollback does not restore
        /// row content on its own.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Runs the SQL held in reverseFlagPassByQuatlity before any column or table is
            // dropped, so every column that script reads or writes is still present when it
            // executes.
            migrationBuilder.Sql(reverseFlagPassByQuatlity);
            // On SQL Server, EF Core's DropColumn also emits a step that removes any default
            // constraint on the column first, because a column with a bound default cannot be
            // dropped directly.
            migrationBuilder.DropColumn(
                name: "ExternalId",
                table: "LandmarkObjectType");

            migrationBuilder.DropColumn(
                name: "ExternalId",
                table: "LandmarkObject");

            migrationBuilder.DropColumn(
                name: "MapAddress",
                table: "LandmarkObject");

            migrationBuilder.DropColumn(
                name: "RescueProtocolUrl",
                table: "Victim");

            // Drops the Map column outright. Any value stored in it is lost, and nothing later in
            // this method re-adds it.
            migrationBuilder.DropColumn(
                name: "WasProcessed",
                table: "Map");

            // Both synchronization columns come off the same table, one after the other. Neither
            // has an index or key created in this method that would depend on it.
            migrationBuilder.DropColumn(
                name: "InitialQueueName",
                table: "SynchronizationMasterClientMissions");

            migrationBuilder.DropColumn(
                name: "SynchronizationMissionClientStatus",
                table: "SynchronizationMasterClientMissions");

            migrationBuilder.DropColumn(
                name: "DocumentArchiveFileCategory",
                table: "Victim");

            // Dropping a table removes its rows along with it. A foreign key from another table
            // that still pointed at this one would block the drop.
            migrationBuilder.DropTable(
                name: "VictimFavouriteForRole");

            // Re-added as NOT NULL with default 0, so every existing MissionResourceSSRResult row
            // gets PersonIndex = 0 rather than a per-row value.
            migrationBuilder.AddColumn<int>(
                name: "PersonIndex",
                table: "MissionResourceSSRResult",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // The MapPredefinedLayer column drops are split into two groups, this one and the run
            // near the end of the method; running them in either place gives the same schema.
            migrationBuilder.DropColumn(
                name: "HydrantsLayerType",
                table: "MapPredefinedLayer");

            // The same column name is dropped from two tables, SynchronizationMaster and
            // SynchronizationClient; each drop is independent of the other.
            migrationBuilder.DropColumn(
                name: "LastQueueBrokerDate",
                table: "SynchronizationMaster");

            migrationBuilder.DropColumn(
                name: "LastQueueBrokerDate",
                table: "SynchronizationClient");

            // VictimHistory goes before the Victim columns are touched. A foreign key from it to
            // Victim would not block dropping plain Victim columns, but it would block any later
            // drop of the Victim table itself.
            migrationBuilder.DropTable(
                name: "VictimHistory");

            // From here to the AlterColumn calls, Victim columns are dropped one per call. A
            // failure partway leaves the rollback incomplete, so the remaining drops have to be
            // finished or undone by hand if the migration runs without a wrapping transaction.
            migrationBuilder.DropColumn(
                name: "ExternalTimestamp",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "TriagePhaseEnum",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "AgeEnum",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "ContaminationDetails",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "CurrentMapAddress",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "CurrentMapLatitude",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "CurrentMapLongitude",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "DocumentArchiveImageFileId",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "EyeResponseLevelEnum",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "FoundAtMapAddress",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "FoundAtMapLatitude",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "FoundAtMapLongitude",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "GenderAgeEnum",
                table: "Victim");

            // The four burn-degree flags are removed here. The coarser BurnPercentageEnum and
            // BurnBedNeeded columns come back later in this method.
            migrationBuilder.DropColumn(
                name: "HasBurnsOfDegree1",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HasBurnsOfDegree2A",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HasBurnsOfDegree2B",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HasBurnsOfDegree3",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HomeAddress",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HospitalEntryDate",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HospitalExitDate",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HospitalNotes",
                table: "Victim");

            // The five assessment flags are dropped without a replacement. The older columns
            // re-added below (CirculationEnum, RespirationEnum, ConsciousnessEnum) start at 0 and
            // are not derived from these flags.
            migrationBuilder.DropColumn(
                name: "IsAssessmentAirway",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsAssessmentBreathing",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsAssessmentCirculation",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsAssessmentDisability",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsAssessmentExposure",
                table: "Victim");

            // IsBurnBedNeeded and BurnBedNeeded are distinct columns. The schema steps copy
            // nothing between them, so a Victim with IsBurnBedNeeded = 1 ends up with
            // BurnBedNeeded = 0 unless the SQL run at the start carried the value over.
            migrationBuilder.DropColumn(
                name: "IsBurnBedNeeded",
                table: "Victim");

            // The contamination flags drop here, and ContaminationName is re-added as a nullable
            // string. Rows therefore come back with ContaminationName = NULL whatever flags they
            // had.
            migrationBuilder.DropColumn(
                name: "IsContaminationBiological",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsContaminationChemical",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsContaminationNuclear",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsContaminationRadiation",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsDecontaminationNeedForStaff",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsDecontaminationNeedForVehicle",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsDecontaminationNeedForVictim",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsDoctorNeeded",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsHospitalRegistrationRequired",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsICUNeeded",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsIntubated",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsIsolationNeeded",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsMedicalRecordKept",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsMonitored",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsReanimationNeeded",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsTracingServiceRecordKept",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsVentilated",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "LanguagesSpoken",
                table: "Victim");

            // Uses the column name as it is spelled in the schema; DropColumn needs the exact
            // stored name or SQL Server rejects the statement.
            migrationBuilder.DropColumn(
                name: "MotorReponseLevelEnum",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "NeedsOxygen",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "PainLevelEnum",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "SilhouettePartBurnedEnum",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "SilhouetteTypeEnum",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "TimelineLocationSymbolEnum",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "VerbalResponseLevelEnum",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "WasReanimated",
                table: "Victim");

            // Makes TransportTypeEnum NOT NULL again with no default value. If any Victim row
            // holds NULL here, SQL Server refuses the ALTER and the rollback stops at this step.
            migrationBuilder.AlterColumn<int>(
                name: "TransportTypeEnum",
                table: "Victim",
                type: "int",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            // Same precondition as the previous step: GenderEnum must have no NULL rows, or this
            // ALTER fails, because no default is supplied to fill them.
            migrationBuilder.AlterColumn<int>(
                name: "GenderEnum",
                table: "Victim",
                type: "int",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            // Third NOT NULL restoration, so BodyPositionEnum must also be free of NULLs. A single
            // NULL row in any of the three columns halts the migration at that column.
            migrationBuilder.AlterColumn<int>(
                name: "BodyPositionEnum",
                table: "Victim",
                type: "int",
                nullable: false,
                oldClrType: typeof(int),
                oldNullable: true);

            // The string columns re-added from here on are nullable nvarchar(max), so existing
            // rows get NULL and no default is required.
            migrationBuilder.AddColumn<string>(
                name: "ActualLocation",
                table: "Victim",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ApiJsonValue",
                table: "Victim",
                type: "nvarchar(max)",
                nullable: true);

            // AssignedResourceId and AssignedUserId are nullable, so rows get NULL. NULL
            // foreign-key values pass the constraints added later in this method without being
            // checked against Resource or User.
            migrationBuilder.AddColumn<Guid>(
                name: "AssignedResourceId",
                table: "Victim",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "AssignedUserId",
                table: "Victim",
                type: "uniqueidentifier",
                nullable: true);

            // Every boolean column re-added to Victim is NOT NULL with default false. On SQL
            // Server the default fills existing rows when the column is added, so each current
            // Victim row reads 0 for all of them.
            migrationBuilder.AddColumn<bool>(
                name: "BurnBedNeeded",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // The NOT NULL int enum columns re-added here, namely BurnPercentageEnum,
            // CirculationEnum, ConsciousnessEnum and RespirationEnum, all default to 0. Existing
            // rows therefore carry enum value 0, whatever that value means to the model.
            migrationBuilder.AddColumn<int>(
                name: "BurnPercentageEnum",
                table: "Victim",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "CirculationEnum",
                table: "Victim",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<bool>(
                name: "CirculationUnstable",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "ConsciousnessEnum",
                table: "Victim",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "ContaminationName",
                table: "Victim",
                type: "nvarchar(max)",
                nullable: true);

            // DangerValue and LocationSymbolEnum are the two re-added int columns that allow NULL,
            // so they need no default and start as NULL.
            migrationBuilder.AddColumn<int>(
                name: "DangerValue",
                table: "Victim",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "DeconVictim",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "Destination",
                table: "Victim",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Dispatched",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "DoctorNeeded",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "HospitalRegistrationRequired",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IntensiveCarePatient",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "Intubated",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "Isolated",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "LocationSymbolEnum",
                table: "Victim",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "MedicalRecordKept",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "Monitor",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "NationalityName",
                table: "Victim",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "OxygenNeeded",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "Reanimation",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "Resource",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "RespirationEnum",
                table: "Victim",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Both selection timestamps are nullable datetime2. Existing rows get NULL rather than
            // a current time.
            migrationBuilder.AddColumn<DateTime>(
                name: "SelectedEndDateTime",
                table: "Victim",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "SelectedStartDateTime",
                table: "Victim",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "Staff",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "TracingServiceRecordKept",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "Ventilated",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Recreates the assignment history table after Victim, User and Site exist, since its
            // foreign keys need those principal tables. Id defaults to newsequentialid(), so
            // inserts may omit it. The audit columns default to getutcdate().
            migrationBuilder.CreateTable(
                name: "VictimAssignedUserHistory",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "newsequentialid()"),
                    SiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    LastUpdateUserId = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    CreateUserId = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    Created = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    Changed = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    VictimId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    AssignedUserId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key on Id gives each history row a unique identity separate from
                    // the VictimId and AssignedUserId pair. The same victim and user can therefore
                    // appear in many rows.
                    table.PrimaryKey("PK_VictimAssignedUserHistory", x => x.Id);
                    // Restrict means a User still referenced by a history row cannot be deleted
                    // until those rows are removed.
                    table.ForeignKey(
                        name: "FK_VictimAssignedUserHistory_User_AssignedUserId",
                        column: x => x.AssignedUserId,
                        principalTable: "User",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // The Site link is also Restrict, so deleting a Site fails while history rows
                    // still point at it.
                    table.ForeignKey(
                        name: "FK_VictimAssignedUserHistory_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // With Restrict on the Victim link, a Victim with assignment history cannot be
                    // deleted before its history rows are.
                    table.ForeignKey(
                        name: "FK_VictimAssignedUserHistory_Victim_VictimId",
                        column: x => x.VictimId,
                        principalTable: "Victim",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // The two Victim indexes come after AssignedResourceId and AssignedUserId were added.
            // An index on a missing column would fail, so this order is required.
            migrationBuilder.CreateIndex(
                name: "IX_Victim_AssignedResourceId",
                table: "Victim",
                column: "AssignedResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Victim_AssignedUserId",
                table: "Victim",
                column: "AssignedUserId");

            // One index per foreign-key column of the history table speeds lookups by user, site
            // or victim. It also speeds the check SQL Server runs when a referenced row is
            // deleted.
            migrationBuilder.CreateIndex(
                name: "IX_VictimAssignedUserHistory_AssignedUserId",
                table: "VictimAssignedUserHistory",
                column: "AssignedUserId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimAssignedUserHistory_SiteId",
                table: "VictimAssignedUserHistory",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_VictimAssignedUserHistory_VictimId",
                table: "VictimAssignedUserHistory",
                column: "VictimId");

            // Adds the Victim-to-Resource key only after the column and its index exist. Restrict
            // blocks deleting a Resource that a Victim row still points to, while NULL values are
            // ignored.
            migrationBuilder.AddForeignKey(
                name: "FK_Victim_Resource_AssignedResourceId",
                table: "Victim",
                column: "AssignedResourceId",
                principalTable: "Resource",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // Same pattern for the assigned user: a User referenced by any Victim row cannot be
            // deleted, but Victim rows with a NULL AssignedUserId impose no constraint.
            migrationBuilder.AddForeignKey(
                name: "FK_Victim_User_AssignedUserId",
                table: "Victim",
                column: "AssignedUserId",
                principalTable: "User",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // Removes IsSSR from Resource. The foreign key added just above references only
            // Resource.Id, so dropping this column does not touch it.
            migrationBuilder.DropColumn(
                name: "IsSSR",
                table: "Resource");

            // Recreates the contact-person table. Id has no default here, so inserts must supply
            // it, while ContactPersonId is the column that defaults to newsequentialid(). This is
            // the reverse of the history table above.
            migrationBuilder.CreateTable(
                name: "LandmarkObjectContactPersonFirePlan",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    SiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    LastUpdateUserId = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    CreateUserId = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    Created = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    Changed = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    ContactPersonId = table.Column<Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "newsequentialid()"),
                    LandmarkObjectPreventiveFPId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // The key is on Id alone, so one contact person may be linked to several
                    // LandmarkObject rows through separate records.
                    table.PrimaryKey("PK_LandmarkObjectContactPersonFirePlan", x => x.Id);
                    // NoAction makes SQL Server reject deleting a LandmarkObject that still has
                    // rows here; nothing is removed automatically along this link.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactPersonFirePlan_LandmarkObject_LandmarkObjectPreventiveFPId",
                        column: x => x.LandmarkObjectPreventiveFPId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.NoAction);
                    // Cascade means deleting a Site deletes this table's rows for it, unlike the
                    // Restrict links on the history table.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactPersonFirePlan_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Indexes both foreign-key columns so that lookups and cascade or NoAction checks
            // against LandmarkObject and Site do not scan the table.
            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectContactPersonFirePlan_LandmarkObjectPreventiveFPId",
                table: "LandmarkObjectContactPersonFirePlan",
                column: "LandmarkObjectPreventiveFPId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectContactPersonFirePlan_SiteId",
                table: "LandmarkObjectContactPersonFirePlan",
                column: "SiteId");
            // Second group of MapPredefinedLayer drops. Each column goes separately, and any data
            // it held is discarded.
            migrationBuilder.DropColumn(
                name: "ArcGISOnlineLayerType",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "DeleteDate",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "LayerProcessingStatus",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "OfflineMapsServerFileName",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "PortalItemId",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "Visible",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "VisibleSublayers",
                table: "MapPredefinedLayer");

            // Adds a nullable file reference to MapPredefinedLayer without a foreign key or index,
            // so the database does not check its values against any table.
            migrationBuilder.AddColumn<Guid>(
                name: "DocumentArchiveFileId",
                table: "MapPredefinedLayer",
                type: "uniqueidentifier",
                nullable: true);

            // LandmarkObjectDocument is dropped before LandmarkObjectDocumentType. If the document
            // table holds a foreign key to the type table, the reverse order would fail, because
            // SQL Server blocks dropping a referenced table.
            migrationBuilder.DropTable(
                name: "LandmarkObjectDocument");

            // Last step of the rollback. It runs only after every earlier operation in this method
            // has succeeded.
            migrationBuilder.DropTable(
                name: "LandmarkObjectDocumentType");
        }
    }
}
