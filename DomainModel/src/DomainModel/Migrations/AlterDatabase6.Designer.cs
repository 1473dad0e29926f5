#nullable disable

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations;

[DbContext(typeof(DataEntitiesContext))]
[Migration("20220112113636_AlterDatabase6")]
public partial class AlterDatabase6 : Migration
{
	/// <inheritdoc />
	protected override void Up(MigrationBuilder migrationBuilder)
	{
		migrationBuilder.CreateTable(
			name: "LandmarkObjectDocumentType",
			columns: table => new
			{
				Id = table.Column<Guid>(nullable: false, defaultValueSql: "newsequentialid()"),
				DateCreated = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
				DateModified = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
				DateSynchronized = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
				DateDeleted = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
				SiteId = table.Column<Guid>(nullable: false),
				LandmarkObjectDocumentTypeName = table.Column<string>(nullable: true),
				MarkAsDeletedAt = table.Column<DateTime>(nullable: true)
			},
			constraints: table =>
			{
				table.PrimaryKey("PK_LandmarkObjectDocumentType", x => x.Id);
				table.ForeignKey(
					name: "FK_LandmarkObjectDocumentType_Site_SiteId",
					column: x => x.SiteId,
					principalTable: "Site",
					principalColumn: "Id",
					onDelete: ReferentialAction.Restrict);
			});

		migrationBuilder.CreateTable(
			name: "LandmarkObjectDocument",
			columns: table => new
			{
				Id = table.Column<Guid>(nullable: false, defaultValueSql: "newsequentialid()"),
				DateCreated = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
				DateModified = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
				DateSynchronized = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
				DateDeleted = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
				SiteId = table.Column<Guid>(nullable: false),
				LandmarkObjectDocumentTypeId = table.Column<Guid>(nullable: true),
				LandmarkObjectId = table.Column<Guid>(nullable: false),
				Version = table.Column<string>(nullable: true),
				OriginalFileName = table.Column<string>(nullable: true),
				MapServerDownloadStatus = table.Column<bool>(nullable: false),
				MarkAsDeletedAt = table.Column<DateTime>(nullable: true),
				DocumentArchiveFileId = table.Column<Guid>(nullable: false)
			},
			constraints: table =>
			{
				table.PrimaryKey("PK_LandmarkObjectDocument", x => x.Id);
				table.ForeignKey(
					name: "FK_LandmarkObjectDocument_LandmarkObjectDocumentType_LandmarkObjectDocumentTypeId",
					column: x => x.LandmarkObjectDocumentTypeId,
					principalTable: "LandmarkObjectDocumentType",
					principalColumn: "Id",
					onDelete: ReferentialAction.Restrict);
				table.ForeignKey(
					name: "FK_LandmarkObjectDocument_LandmarkObject_LandmarkObjectId",
					column: x => x.LandmarkObjectId,
					principalTable: "LandmarkObject",
					principalColumn: "Id",
					onDelete: ReferentialAction.Restrict);
				table.ForeignKey(
					name: "FK_LandmarkObjectDocument_Site_SiteId",
					column: x => x.SiteId,
					principalTable: "Site",
					principalColumn: "Id",
					onDelete: ReferentialAction.Restrict);
			});

		migrationBuilder.CreateIndex(
			name: "IX_LandmarkObjectDocument_LandmarkObjectDocumentTypeId",
			table: "LandmarkObjectDocument",
			column: "LandmarkObjectDocumentTypeId");

		migrationBuilder.CreateIndex(
			name: "IX_LandmarkObjectDocument_LandmarkObjectId",
			table: "LandmarkObjectDocument",
			column: "LandmarkObjectId");

		migrationBuilder.CreateIndex(
			name: "IX_LandmarkObjectDocument_SiteId",
			table: "LandmarkObjectDocument",
			column: "SiteId");

		migrationBuilder.CreateIndex(
			name: "IX_LandmarkObjectDocumentType_SiteId",
			table: "LandmarkObjectDocumentType",
			column: "SiteId");

		migrationBuilder.DropColumn(
			name: "DocumentArchiveFileId",
			table: "MapPredefinedLayer");

		migrationBuilder.AddColumn<string>(
			name: "ArcGISOnlineLayerType",
			table: "MapPredefinedLayer",
			nullable: true);

		migrationBuilder.AddColumn<DateTime>(
			name: "DeleteDate",
			table: "MapPredefinedLayer",
			nullable: true);

		migrationBuilder.AddColumn<int>(
			name: "LayerProcessingStatus",
			table: "MapPredefinedLayer",
			nullable: true);

		migrationBuilder.AddColumn<string>(
			name: "OfflineMapsServerFileName",
			table: "MapPredefinedLayer",
			nullable: true);

		migrationBuilder.AddColumn<string>(
			name: "PortalItemId",
			table: "MapPredefinedLayer",
			nullable: true);

		migrationBuilder.AddColumn<bool>(
			name: "Visible",
			table: "MapPredefinedLayer",
			nullable: true);

		migrationBuilder.AddColumn<string>(
			name: "VisibleSublayers",
			table: "MapPredefinedLayer",
			nullable: true);

		migrationBuilder.DropTable(
			name: "LandmarkObjectContactPersonFirePlan");

		migrationBuilder.AddColumn<bool>(
			name: "IsSSR",
			table: "Resource",
			nullable: false,
			defaultValue: false);

		migrationBuilder.DropForeignKey(
			name: "FK_Victim_Resource_AssignedResourceId",
			table: "Victim");

		migrationBuilder.DropForeignKey(
			name: "FK_Victim_User_AssignedUserId",
			table: "Victim");

		migrationBuilder.DropTable(
			name: "VictimAssignedUserHistory");

		migrationBuilder.DropIndex(
			name: "IX_Victim_AssignedResourceId",
			table: "Victim");

		migrationBuilder.DropIndex(
			name: "IX_Victim_AssignedUserId",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "ActualLocation",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "ApiJsonValue",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "AssignedResourceId",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "AssignedUserId",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "BurnBedNeeded",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "BurnPercentageEnum",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "CirculationEnum",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "CirculationUnstable",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "ConsciousnessEnum",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "ContaminationName",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "DangerValue",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "DeconVictim",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "Destination",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "Dispatched",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "DoctorNeeded",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "HospitalRegistrationRequired",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "IntensiveCarePatient",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "Intubated",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "Isolated",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "LocationSymbolEnum",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "MedicalRecordKept",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "Monitor",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "NationalityName",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "OxygenNeeded",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "Reanimation",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "Resource",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "RespirationEnum",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "SelectedEndDateTime",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "SelectedStartDateTime",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "Staff",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "TracingServiceRecordKept",
			table: "Victim");

		migrationBuilder.DropColumn(
			name: "Ventilated",
			table: "Victim");

		migrationBuilder.AlterColumn<int>(
			name: "TransportTypeEnum",
			table: "Victim",
			nullable: true,
			oldClrType: typeof(int),
			oldType: "int");

		migrationBuilder.AlterColumn<int>(
			name: "GenderEnum",
			table: "Victim",
			nullable: true,
			oldClrType: typeof(int),
			oldType: "int");

		migrationBuilder.AlterColumn<int>(
			name: "BodyPositionEnum",
			table: "Victim",
			nullable: true,
			oldClrType: typeof(int),
			oldType: "int");

		migrationBuilder.AddColumn<int>(
			name: "AgeEnum",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<string>(
			name: "ContaminationDetails",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<string>(
			name: "CurrentMapAddress",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<double>(
			name: "CurrentMapLatitude",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<double>(
			name: "CurrentMapLongitude",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<Guid>(
			name: "DocumentArchiveImageFileId",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<int>(
			name: "EyeResponseLevelEnum",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<string>(
			name: "FoundAtMapAddress",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<double>(
			name: "FoundAtMapLatitude",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<double>(
			name: "FoundAtMapLongitude",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<int>(
			name: "GenderAgeEnum",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<bool>(
			name: "HasBurnsOfDegree1",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "HasBurnsOfDegree2A",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "HasBurnsOfDegree2B",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "HasBurnsOfDegree3",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<string>(
			name: "HomeAddress",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<DateTime>(
			name: "HospitalEntryDate",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<DateTime>(
			name: "HospitalExitDate",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<string>(
			name: "HospitalNotes",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<bool>(
			name: "IsAssessmentAirway",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsAssessmentBreathing",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsAssessmentCirculation",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsAssessmentDisability",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsAssessmentExposure",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsBurnBedNeeded",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsContaminationBiological",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsContaminationChemical",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsContaminationNuclear",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsContaminationRadiation",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsDecontaminationNeedForStaff",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsDecontaminationNeedForVehicle",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsDecontaminationNeedForVictim",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsDoctorNeeded",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsHospitalRegistrationRequired",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsICUNeeded",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsIntubated",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsIsolationNeeded",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsMedicalRecordKept",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsMonitored",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsReanimationNeeded",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsTracingServiceRecordKept",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<bool>(
			name: "IsVentilated",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<string>(
			name: "LanguagesSpoken",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<int>(
			name: "MotorReponseLevelEnum",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<bool>(
			name: "NeedsOxygen",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<int>(
			name: "PainLevelEnum",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<int>(
			name: "SilhouettePartBurnedEnum",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<int>(
			name: "SilhouetteTypeEnum",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<int>(
			name: "TimelineLocationSymbolEnum",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<int>(
			name: "VerbalResponseLevelEnum",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<bool>(
			name: "WasReanimated",
			table: "Victim",
			nullable: false,
			defaultValue: false);

		migrationBuilder.AddColumn<int>(
			name: "TriagePhaseEnum",
			table: "Victim",
			nullable: true);

		migrationBuilder.AddColumn<DateTime>(
			name: "ExternalTimestamp",
			table: "Victim",
			type: "datetime2",
			nullable: true);

		migrationBuilder.CreateTable(
			name: "VictimHistory",
			columns: table => new
			{
				Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "newsequentialid()"),
				Type = table.Column<int>(type: "int", nullable: false),
				ReferencedEntityLink = table.Column<string>(type: "nvarchar(max)", nullable: true),
				VictimId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
				SiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
				UserId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
				DateCreated = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
				DateModified = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
				DateSynchronized = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
				DateDeleted = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
				ExternalId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
			},
			constraints: table =>
			{
				table.PrimaryKey("PK_VictimHistory", x => x.Id);
				table.ForeignKey(
					name: "FK_VictimHistory_Site_SiteId",
					column: x => x.SiteId,
					principalTable: "Site",
					principalColumn: "Id",
					onDelete: ReferentialAction.Restrict);
				table.ForeignKey(
					name: "FK_VictimHistory_User_UserId",
					column: x => x.UserId,
					principalTable: "User",
					principalColumn: "Id",
					onDelete: ReferentialAction.Restrict);
				table.ForeignKey(
					name: "FK_VictimHistory_Victim_VictimId",
					column: x => x.VictimId,
					principalTable: "Victim",
					principalColumn: "Id",
					onDelete: ReferentialAction.Restrict);
			});

		migrationBuilder.CreateIndex(
			name: "IX_VictimHistory_SiteId",
			table: "VictimHistory",
			column: "SiteId");

		migrationBuilder.CreateIndex(
			name: "IX_VictimHistory_UserId",
			table: "VictimHistory",
			column: "UserId");

		migrationBuilder.CreateIndex(
			name: "IX_VictimHistory_VictimId",
			table: "VictimHistory",
			column: "VictimId");

		migrationBuilder.AddColumn<DateTime>(
			name: "LastQueueBrokerDate",
			table: "SynchronizationMaster",
			type: "datetime2",
			nullable: true);

		migrationBuilder.AddColumn<DateTime>(
			name: "LastQueueBrokerDate",
			table: "SynchronizationClient",
			type: "datetime2",
			nullable: true);

		migrationBuilder.AddColumn<int>(
			name: "HydrantsLayerType",
			table: "MapPredefinedLayer",
			type: "int",
			nullable: true);

		migrationBuilder.DropColumn(
			name: "PersonIndex",
			table: "MissionResourceSSRResult");

		migrationBuilder.CreateTable(
			name: "VictimFavouriteForRole",
			columns: table => new
			{
				Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "newsequentialid()"),
				SiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
				RoleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
				DateCreated = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
				DateModified = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
				DateSynchronized = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
				DateDeleted = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
				VictimId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
			},
			constraints: table =>
			{
				table.PrimaryKey("PK_VictimFavouriteForRole", x => x.Id);
				table.ForeignKey(
					name: "FK_VictimFavouriteForRole_Role_RoleId",
					column: x => x.RoleId,
					principalTable: "Role",
					principalColumn: "Id",
					onDelete: ReferentialAction.Restrict);
				table.ForeignKey(
					name: "FK_VictimFavouriteForRole_Site_SiteId",
					column: x => x.SiteId,
					principalTable: "Site",
					principalColumn: "Id",
					onDelete: ReferentialAction.Restrict);
				table.ForeignKey(
					name: "FK_VictimFavouriteForRole_Victim_VictimId",
					column: x => x.VictimId,
					principalTable: "Victim",
					principalColumn: "Id",
					onDelete: ReferentialAction.Restrict);
			});

		migrationBuilder.CreateIndex(
			name: "IX_VictimFavouriteForRole_RoleId",
			table: "VictimFavouriteForRole",
			column: "RoleId");

		migrationBuilder.CreateIndex(
			name: "IX_VictimFavouriteForRole_SiteId",
			table: "VictimFavouriteForRole",
			column: "SiteId");

		migrationBuilder.CreateIndex(
			name: "IX_VictimFavouriteForRole_VictimId",
			table: "VictimFavouriteForRole",
			column: "VictimId");

		migrationBuilder.AddColumn<int>(
			name: "DocumentArchiveFileCategory",
			table: "Victim",
			type: "int",
			nullable: true);

		migrationBuilder.AddColumn<string>(
			name: "InitialQueueName",
			table: "SynchronizationMasterClientMissions",
			type: "nvarchar(max)",
			nullable: true);

		migrationBuilder.AddColumn<int>(
			name: "SynchronizationMissionClientStatus",
			table: "SynchronizationMasterClientMissions",
			type: "int",
			nullable: false,
			defaultValue: 0);

		migrationBuilder.AddColumn<bool>(
			name: "WasProcessed",
			table: "Map",
			type: "bit",
			nullable: false,
			defaultValue: false);

		migrationBuilder.Sql("UPDATE Map SET WasProcessed = 1 WHERE DateCreated != DateModified");

		migrationBuilder.AddColumn<string>(
			name: "RescueProtocolUrl",
			table: "Victim",
			type: "nvarchar(max)",
			nullable: true);

		migrationBuilder.AddColumn<string>(
			name: "ExternalId",
			table: "LandmarkObjectType",
			type: "nvarchar(max)",
			nullable: true);

		migrationBuilder.AddColumn<string>(
			name: "ExternalId",
			table: "LandmarkObject",
			type: "nvarchar(max)",
			nullable: true);

		migrationBuilder.AddColumn<string>(
			name: "MapAddress",
			table: "LandmarkObject",
			type: "nvarchar(max)",
			nullable: true);

		migrationBuilder.Sql(reverseFlagPassByQuatlity);
	}
}
