/*
 * Applies one Entity Framework Core schema step to a SQL Server database, run in order by the Up
 * method through the MigrationBuilder. It creates a hazard table for landmark objects and a child
 * table of hazard items, both tied to Site, and replaces the per-level care flags and capacity
 * sums on LandmarkObjectRescue with a single care level and temporary capacity change columns. It
 * adds a required contact type to LandmarkObjectContact, backfills it, and guards it with a check
 * constraint. It then adds columns to Victim, Role and MessageType, and ends with raw SQL that
 * marks predefined symbols, system users and system landmark object types with
 * SkipInitialSynchronization.
 */
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20211201141406_AlterDatabase5")]
    public partial class AlterDatabase5 : Migration
    {
        /// <summary>
        /// Steps run in the order written, and several depend on earlier ones: the child hazard
        /// table needs its parent table, and the contact type backfill must come between adding the
        /// column and making it non-nullable.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each new row gets a sequential Guid key and UTC timestamps from SQL Server defaults
            // when the insert leaves them out; every hazard kind has a has-flag, a red-pages flag
            // and a nullable comment.
            migrationBuilder.CreateTable(
                name: "LandmarkObjectHazard",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false, defaultValueSql: "newsequentialid()"),
                    CreateDate = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    ModifyDate = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    ServerCreateDate = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    ServerModifyDate = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    LandmarkObjectId = table.Column<Guid>(nullable: false),
                    IsPublic = table.Column<bool>(nullable: false),
                    IsVisibleInMap = table.Column<bool>(nullable: false),
                    HasFire = table.Column<bool>(nullable: false),
                    IsFireWrittenInRedPages = table.Column<bool>(nullable: false),
                    FireComment = table.Column<string>(nullable: true),
                    HasExplosion = table.Column<bool>(nullable: false),
                    IsExplosionWrittenInRedPages = table.Column<bool>(nullable: false),
                    ExplosionComment = table.Column<string>(nullable: true),
                    HasChemical = table.Column<bool>(nullable: false),
                    IsChemicalWrittenInRedPages = table.Column<bool>(nullable: false),
                    ChemicalComment = table.Column<string>(nullable: true),
                    HasRadiation = table.Column<bool>(nullable: false),
                    IsRadiationWrittenInRedPages = table.Column<bool>(nullable: false),
                    RadiationComment = table.Column<string>(nullable: true),
                    HasBiological = table.Column<bool>(nullable: false),
                    IsBiologicalWrittenInRedPages = table.Column<bool>(nullable: false),
                    BiologicalComment = table.Column<string>(nullable: true),
                    HasElectricity = table.Column<bool>(nullable: false),
                    IsElectricityWrittenInRedPages = table.Column<bool>(nullable: false),
                    ElectricityComment = table.Column<string>(nullable: true),
                    SiteId = table.Column<Guid>(nullable: false),
                    SynchronizationDate = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    // Restrict on both foreign keys makes the database reject deleting a
                    // LandmarkObject or Site while hazard rows still point to it.
                    table.PrimaryKey("PK_LandmarkObjectHazard", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectHazard_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectHazard_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Created after LandmarkObjectHazard because its foreign key names that table as
            // principal.
            migrationBuilder.CreateTable(
                name: "LandmarkObjectHazardInnerItem",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false, defaultValueSql: "newsequentialid()"),
                    CreateDate = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    ModifyDate = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    ServerCreateDate = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    ServerModifyDate = table.Column<DateTime>(nullable: false, defaultValueSql: "getutcdate()"),
                    LandmarkObjectHazardId = table.Column<Guid>(nullable: false),
                    SpeechRecognitionText = table.Column<string>(nullable: true),
                    IsWrittenInRedPages = table.Column<bool>(nullable: false),
                    Comment = table.Column<string>(nullable: true),
                    SiteId = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LandmarkObjectHazardInnerItem", x => x.Id);
                    // Deleting a hazard row fails while inner items reference it, so items must be
                    // removed first.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectHazardInnerItem_LandmarkObjectHazard_LandmarkObjectHazardId",
                        column: x => x.LandmarkObjectHazardId,
                        principalTable: "LandmarkObjectHazard",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_LandmarkObjectHazardInnerItem_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // The unique index allows at most one hazard row per landmark object, so the link to
            // LandmarkObject is one-to-one.
            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectHazard_LandmarkObjectId",
                table: "LandmarkObjectHazard",
                column: "LandmarkObjectId",
                unique: true);

            // Plain non-unique indexes back the remaining foreign key columns for joins and
            // referential checks.
            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectHazard_SiteId",
                table: "LandmarkObjectHazard",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectHazardInnerItem_LandmarkObjectHazardId",
                table: "LandmarkObjectHazardInnerItem",
                column: "LandmarkObjectHazardId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObjectHazardInnerItem_SiteId",
                table: "LandmarkObjectHazardInnerItem",
                column: "SiteId");

            // Dropping these seven columns discards their stored values; nothing copies them into
            // the new CareLevel or capacity change columns.
            migrationBuilder.DropColumn(
                name: "IsCareLevel1",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "IsCareLevel2",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "IsCareLevel3",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "SumCapacityFirstLevel",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "SumCapacityInvolvedLevel",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "SumCapacitySecondLevel",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "SumCapacityThirdLevel",
                table: "LandmarkObjectRescue");

            // Nullable, so existing rescue rows end up with no care level.
            migrationBuilder.AddColumn<int>(
                name: "CareLevel",
                table: "LandmarkObjectRescue",
                nullable: true);

            // Non-nullable with default 0, so each existing rescue row receives 0 for every
            // temporary capacity change level.
            migrationBuilder.AddColumn<int>(
                name: "TemporaryCapacityChangeFirstLevel",
                table: "LandmarkObjectRescue",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "TemporaryCapacityChangeInvolvedLevel",
                table: "LandmarkObjectRescue",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "TemporaryCapacityChangeSecondLevel",
                table: "LandmarkObjectRescue",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "TemporaryCapacityChangeThirdLevel",
                table: "LandmarkObjectRescue",
                nullable: false,
                defaultValue: 0);

            // Nullable text column with no length limit, so existing victims keep a null value.
            migrationBuilder.AddColumn<string>(
                name: "ApiJsonValue",
                table: "Victim",
                nullable: true);

            // LastName becomes nullable so contacts of type 1, which require only Name, can leave
            // it empty.
            migrationBuilder.AlterColumn<string>(
                name: "LastName",
                table: "LandmarkObjectContact",
                maxLength: 200,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(200)",
                oldMaxLength: 200);

            // Added as nullable first because existing rows have no value yet; a NOT NULL column
            // without a default could not be added to a filled table.
            migrationBuilder.AddColumn<int>(
                name: "ContactType",
                table: "LandmarkObjectContact",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Name",
                table: "LandmarkObjectContact",
                maxLength: 500,
                nullable: true);

            // A null key value matches rows whose ContactType is null, which after the previous
            // step is every existing contact, so all of them become type 2.
            migrationBuilder.UpdateData(
                table: "LandmarkObjectContact",
                keyColumn: "ContactType",
                keyValue: null,
                column: "ContactType",
                value: 2);

            // Safe to tighten only after the backfill; with any null left, this ALTER would fail.
            migrationBuilder.AlterColumn<int>(
                name: "ContactType",
                table: "LandmarkObjectContact",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Every contact must be type 1 with a Name or type 2 with a LastName; any other
            // ContactType value fails the check. Existing rows pass because they are type 2 and
            // their LastName was non-nullable before this step.
            migrationBuilder.AddCheckConstraint(
                name: "CHK_LandmarkObjectContact_ContactType",
                table: "LandmarkObjectContact",
                sql: @"
                        ([ContactType] = 1 AND [Name] IS NOT NULL)
                        OR
                        ([ContactType] = 2 AND [LastName] IS NOT NULL)");

            // Nullable string up to 250 characters; existing roles get null.
            migrationBuilder.AddColumn<string>(
                name: "DorbevexId",
                table: "Role",
                maxLength: 250,
                nullable: true);

            // Optional link from a message type to a role; existing message types get null.
            migrationBuilder.AddColumn<Guid>(
                name: "DefaultSenderRoleId",
                table: "MessageType",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_MessageType_DefaultSenderRoleId",
                table: "MessageType",
                column: "DefaultSenderRoleId");

            // Restrict prevents deleting a Role that some MessageType uses as its default sender.
            migrationBuilder.AddForeignKey(
                name: "FK_MessageType_Role_DefaultSenderRoleId",
                table: "MessageType",
                column: "DefaultSenderRoleId",
                principalTable: "Role",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // Symbol template Ids whose rows are flagged by the first UPDATE below.
            var initGuids = new[]
            {
                global::Common.Consts.SymbolsIds.DiamondSymbolTemplateId,
                global::Common.Consts.SymbolsIds.HazardSymbolTemplateId,
                global::Common.Consts.SymbolsIds.PersonSymbolTemplateId,
                global::Common.Consts.SymbolsIds.PersonWithFreeTextSymbolTemplateId,
                global::Common.Consts.SymbolsIds.PersonWithoutFreeTextSymbolTemplateId,
                global::Common.Consts.SymbolsIds.PoliceSymbolTemplateId,
                global::Common.Consts.SymbolsIds.RadioactiveSymbolTemplateId,
                global::Common.Consts.SymbolsIds.RadioactiveCategory1SymbolTemplateId,
                global::Common.Consts.SymbolsIds.RadioactiveCategory2SymbolTemplateId,
                global::Common.Consts.SymbolsIds.RadioactiveCategory3SymbolTemplateId,
                global::Common.Consts.SymbolsIds.SectorSymbolTemplateId,
            };

            // Wraps each Guid in single quotes and joins them with commas, so two Ids a and b
            // become 'a','b' and form the IN list.
            var initGuidsString = string.Join(',', initGuids.Select(x => $"'{x}'"));
            // A symbol is flagged when its Id is in the list or when its PredefinedSymbol equals
            // 300; other symbols keep their current SkipInitialSynchronization value.
            migrationBuilder.Sql($"UPDATE Symbol SET SkipInitialSynchronization = 1 WHERE Id IN ({initGuidsString}) OR PredefinedSymbol = 300");

            // Ids of the system users flagged by the second UPDATE below.
            var initSystemUserGuids = new[]
            {
                global::Common.Consts.UsersIds.HostedServiceExecutorId,
                global::Common.Consts.UsersIds.SynchronizationUserId,
                global::Common.Consts.UsersIds.LastLoginDateServiceExecutorId,
            };

            var initSystemUserGuidsString = string.Join(',', initSystemUserGuids.Select(x => $"'{x}'"));
            // User is bracketed because it is a reserved word in SQL Server.
            migrationBuilder.Sql($"UPDATE [User] SET SkipInitialSynchronization = 1 WHERE Id IN ({initSystemUserGuidsString})");

            // Flags each landmark object type that has a SystemType; types with a null SystemType
            // are left unchanged.
            migrationBuilder.Sql($"UPDATE LandmarkObjectType SET SkipInitialSynchronization = 1 WHERE SystemType IS NOT NULL");
        }
    }
}
