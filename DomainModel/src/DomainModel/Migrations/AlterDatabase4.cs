/*
 * Reshapes the SQL Server schema behind DataEntitiesContext in one EF Core migration step that
 * runs when the database is updated past it. It drops columns from User and
 * LandmarkObjectFireDepartment, adds synchronization flags and note/flag columns to existing
 * tables, and creates four tables that hang off LandmarkObject and Site. Up runs its operations
 * strictly in order, and that order matters: LandmarkObjectPreventiveFP must exist before the
 * three tables whose foreign keys point at it, and each index is created only after its table. The
 * raw defaults newsequentialid() and getutcdate() are SQL Server functions, which ties this script
 * to that provider.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20211117204754_AlterDatabase4")]
    public partial class AlterDatabase4 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards its value in every row; nothing in this step copies those
            // values anywhere first.
            migrationBuilder.DropColumn(
                name: "LoginWithoutPassword",
                table: "User");

            // Eight drops on this table follow. Their values are not carried into the FacpFap,
            // FacpFdios, Fdkd or ReleaseElement columns added further down, which start out as
            // NULL or false.
            migrationBuilder.DropColumn(
                name: "FacpBmz",
                table: "LandmarkObjectFireDepartment");

            migrationBuilder.DropColumn(
                name: "FacpFibs",
                table: "LandmarkObjectFireDepartment");

            // The Fsd columns come as a set of NotAvailable, Notes and SeeObjectPlan; the Fse set
            // below has the same shape.
            migrationBuilder.DropColumn(
                name: "FsdNotAvailable",
                table: "LandmarkObjectFireDepartment");

            migrationBuilder.DropColumn(
                name: "FsdNotes",
                table: "LandmarkObjectFireDepartment");

            migrationBuilder.DropColumn(
                name: "FsdSeeObjectPlan",
                table: "LandmarkObjectFireDepartment");

            // The Fse set is removed the same way as the Fsd set above.
            migrationBuilder.DropColumn(
                name: "FseNotAvailable",
                table: "LandmarkObjectFireDepartment");

            migrationBuilder.DropColumn(
                name: "FseNotes",
                table: "LandmarkObjectFireDepartment");

            migrationBuilder.DropColumn(
                name: "FseSeeObjectPlan",
                table: "LandmarkObjectFireDepartment");

            // A NOT NULL column can only be added to a table that already holds rows if a default
            // is given, so defaultValue false is required here; every existing User row reads
            // false afterwards.
            migrationBuilder.AddColumn<bool>(
                name: "SkipInitialSynchronization",
                table: "User",
                nullable: false,
                defaultValue: false);

            // Same flag and default on Symbol, so existing Symbol rows also read false.
            migrationBuilder.AddColumn<bool>(
                name: "SkipInitialSynchronization",
                table: "Symbol",
                nullable: false,
                defaultValue: false);

            // Same flag on LandmarkObjectType, completing the three tables that receive it.
            migrationBuilder.AddColumn<bool>(
                name: "SkipInitialSynchronization",
                table: "LandmarkObjectType",
                nullable: false,
                defaultValue: false);

            // Nullable string columns need no default; existing rows simply get NULL.
            migrationBuilder.AddColumn<string>(
                name: "FacpFap",
                table: "LandmarkObjectFireDepartment",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "FacpFdios",
                table: "LandmarkObjectFireDepartment",
                nullable: true);

            // The Fdkd set repeats the dropped Fsd/Fse shape: two non-null flags defaulting to
            // false plus a nullable note.
            migrationBuilder.AddColumn<bool>(
                name: "FdkdNotAvailable",
                table: "LandmarkObjectFireDepartment",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "FdkdNotes",
                table: "LandmarkObjectFireDepartment",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "FdkdSeeObjectPlan",
                table: "LandmarkObjectFireDepartment",
                nullable: false,
                defaultValue: false);

            // The ReleaseElement set has the same three-column shape and the same false/NULL
            // starting values.
            migrationBuilder.AddColumn<bool>(
                name: "ReleaseElementNotAvailable",
                table: "LandmarkObjectFireDepartment",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "ReleaseElementNotes",
                table: "LandmarkObjectFireDepartment",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "ReleaseElementSeeObjectPlan",
                table: "LandmarkObjectFireDepartment",
                nullable: false,
                defaultValue: false);

            // The free-text note on LandmarkObject itself is NULL for every existing row.
            migrationBuilder.AddColumn<string>(
                name: "Notes",
                table: "LandmarkObject",
                nullable: true);

            // Column defaults fire only on INSERT when the value is omitted. Id then gets
            // newsequentialid(), whose ever-increasing GUIDs keep clustered-key inserts appending
            // at the end. The four timestamps get getutcdate() at insert but are never refreshed
            // by the database on UPDATE, so ModifiedDateTime and the sync columns change only when
            // the application writes them. The count and date columns are nullable, so an unknown
            // value stays NULL rather than 0.
            migrationBuilder.CreateTable(
                name: "LandmarkObjectPreventiveFP",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false, defaultValueSql: "newsequentialid()"),
                    CreatedDateTime = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    ModifiedDateTime = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    LastSynchronizedDateTime = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    SynchronizationVersion = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    LandmarkObjectId = table.Column<Guid>(nullable: false),
                    AgreementDate = table.Column<DateTime>(nullable: true),
                    FirePreventionTechnicianNotificationDate = table.Column<DateTime>(nullable: true),
                    FirePreventionTechnicianAppointmentDate = table.Column<DateTime>(nullable: true),
                    FirePreventionTechnicianCompanyName = table.Column<string>(nullable: true),
                    DeploymentSizePerShift = table.Column<int>(nullable: true),
                    NumberPerShift = table.Column<int>(nullable: true),
                    NumberOfWastedFireDetectionUnits36Months = table.Column<int>(nullable: true),
                    NumberOfWastedFireAlarms36Months = table.Column<int>(nullable: true),
                    NumberOfCommissioning = table.Column<int>(nullable: true),
                    NumberOfFireAlarmParsingFireDepartment = table.Column<int>(nullable: true),
                    NumberOfOperationTakingOwn = table.Column<int>(nullable: true),
                    NumberOfFireDrills = table.Column<int>(nullable: true),
                    NumberOfEvacuationFireAlarmFireDepartment = table.Column<int>(nullable: true),
                    FirePreventionTechnicianZipCode = table.Column<string>(nullable: true),
                    FirePreventionTechnicianCity = table.Column<string>(nullable: true),
                    FirePreventionTechnicianStreetName = table.Column<string>(nullable: true),
                    FirePreventionTechnicianStreetNumber = table.Column<string>(nullable: true),
                    FirePreventionTechnicianPhoneNumber = table.Column<string>(nullable: true),
                    FirePreventionTechnicianEmail = table.Column<string>(nullable: true),
                    FirePreventionTechnicianPrefix = table.Column<string>(nullable: true),
                    FirePreventionTechnicianName = table.Column<string>(nullable: true),
                    FirePreventionTechnicianSurname = table.Column<string>(nullable: true),
                    FirePreventionTechnicianPosition = table.Column<string>(nullable: true),
                    FireSafetyOfficerPrefix = table.Column<string>(nullable: true),
                    FireSafetyOfficerName = table.Column<string>(nullable: true),
                    FireSafetyOfficerSurname = table.Column<string>(nullable: true),
                    FireSafetyOfficerPosition = table.Column<string>(nullable: true),
                    FireSafetyOfficerCompanyName = table.Column<string>(nullable: true),
                    FireSafetyOfficerPhoneNumber = table.Column<string>(nullable: true),
                    FireSafetyOfficerEmail = table.Column<string>(nullable: true),
                    FireSafetyOfficerNotes = table.Column<string>(nullable: true),
                    FireSafetyOfficerAppointmentDate = table.Column<DateTime>(nullable: true),
                    SiteId = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    // Id is the key that all three child tables reference.
                    table.PrimaryKey("PK_LandmarkObjectPreventiveFP", x => x.Id);
                    // With Restrict, deleting a LandmarkObject that still has a preventive row
                    // fails instead of cascading, so this row must be removed first.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectPreventiveFP_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // The same Restrict rule applies to Site: a site cannot be deleted while rows
                    // here still reference it.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectPreventiveFP_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Id has no database default here, so every insert must supply it. RowVersion is a
            // plain Guid column filled by newsequentialid() only at insert; unlike a SQL Server
            // rowversion type, it does not change by itself on update.
            migrationBuilder.CreateTable(
                name: "LandmarkObjectContactIncidentPerson",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    LandmarkObjectPreventiveFPId = table.Column<Guid>(nullable: false),
                    RowVersion = table.Column<Guid>(nullable: false, defaultValueSql: "newsequentialid()"),
                    CreatedDateTime = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    ModifiedDateTime = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    LastSynchronizedDateTime = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    SynchronizationVersion = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    SiteId = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    // This foreign key is why LandmarkObjectPreventiveFP is created first: the
                    // referenced table must already exist. Restrict blocks deleting a preventive
                    // row while incident-person rows still point at it.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactIncidentPerson_LandmarkObjectPreventiveFP_LandmarkObjectPreventiveFPId",
                        column: x => x.LandmarkObjectPreventiveFPId,
                        principalTable: "LandmarkObjectPreventiveFP",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Site reference with Restrict, matching the parent table's rule.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactIncidentPerson_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Same column layout and rules as LandmarkObjectContactIncidentPerson: Id must be
            // supplied on insert, and RowVersion is set only at insert.
            migrationBuilder.CreateTable(
                name: "LandmarkObjectContactPersonFirePlan",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    LandmarkObjectPreventiveFPId = table.Column<Guid>(nullable: false),
                    RowVersion = table.Column<Guid>(nullable: false, defaultValueSql: "newsequentialid()"),
                    CreatedDateTime = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    ModifiedDateTime = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    LastSynchronizedDateTime = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    SynchronizationVersion = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    SiteId = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    // A preventive row cannot be deleted while fire-plan contact rows still
                    // reference it.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactPersonFirePlan_LandmarkObjectPreventiveFP_LandmarkObjectPreventiveFPId",
                        column: x => x.LandmarkObjectPreventiveFPId,
                        principalTable: "LandmarkObjectPreventiveFP",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Site reference with Restrict, as in the other new tables.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactPersonFirePlan_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Id and the timestamps get database defaults as in the parent table.
            // NoticeRequirementMessageText2 is a non-null int without a default; the table is new
            // and empty, so none is needed, but every insert must provide a value.
            migrationBuilder.CreateTable(
                name: "LandmarkObjectPreventiveFPDistributor",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false, defaultValueSql: "newsequentialid()"),
                    CreatedDateTime = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    ModifiedDateTime = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    LastSynchronizedDateTime = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    SynchronizationVersion = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    LandmarkObjectPreventiveFPId = table.Column<Guid>(nullable: false),
                    NoticeRequirementMessageText1 = table.Column<string>(nullable: true),
                    NoticeRequirementMessageText2 = table.Column<int>(nullable: false),
                    NoticeRequirementMessageText3 = table.Column<string>(nullable: true),
                    NoticeRequirementDetectionIntruderNotificationDat = table.Column<DateTime>(nullable: true),
                    SiteId = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    // Primary key on Id; as with the parent table, newsequentialid() keeps key
                    // inserts ordered.
                    table.PrimaryKey("PK_LandmarkObjectPreventiveFPDistributor", x => x.Id);
                    // Many distributor rows may share one preventive row, because the matching
                    // index below is not unique. Restrict blocks deleting the parent while any of
                    // them remain.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectPreventiveFPDistributor_LandmarkObjectPreventiveFP_LandmarkObjectPreventiveFPId",
                        column: x => x.LandmarkObjectPreventiveFPId,
                        principalTable: "LandmarkObjectPreventiveFP",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Site reference with Restrict.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectPreventiveFPDistributor_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // SQL Server does not index foreign key columns by itself. These indexes speed up
            // joins from a parent to its children and the child lookups the Restrict checks run
            // when a parent row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectContactIncidentPerson_LandmarkObjectPreventiveFPId",
                table: "LandmarkObjectContactIncidentPerson",
                column: "LandmarkObjectPreventiveFPId");

            // Supports lookups and Restrict checks from Site into this table.
            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectContactIncidentPerson_SiteId",
                table: "LandmarkObjectContactIncidentPerson",
                column: "SiteId");

            // Same role for the fire-plan contact table's parent reference.
            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectContactPersonFirePlan_LandmarkObjectPreventiveFPId",
                table: "LandmarkObjectContactPersonFirePlan",
                column: "LandmarkObjectPreventiveFPId");

            // Site lookups on the fire-plan contact table.
            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectContactPersonFirePlan_SiteId",
                table: "LandmarkObjectContactPersonFirePlan",
                column: "SiteId");

            // unique: true makes the link one-to-one: at most one preventive row per
            // LandmarkObject. A second insert with the same LandmarkObjectId fails with a
            // duplicate-key error.
            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectPreventiveFP_LandmarkObjectId",
                table: "LandmarkObjectPreventiveFP",
                column: "LandmarkObjectId",
                unique: true);

            // Non-unique, since one site can hold many preventive rows.
            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectPreventiveFP_SiteId",
                table: "LandmarkObjectPreventiveFP",
                column: "SiteId");

            // Non-unique, which is what allows several distributor rows per preventive row.
            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectPreventiveFPDistributor_LandmarkObjectPreventiveFPId",
                table: "LandmarkObjectPreventiveFPDistributor",
                column: "LandmarkObjectPreventiveFPId");

            // Site lookups for distributor rows; this is the last operation of Up.
            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectPreventiveFPDistributor_SiteId",
                table: "LandmarkObjectPreventiveFPDistributor",
                column: "SiteId");
        }
    }
}
