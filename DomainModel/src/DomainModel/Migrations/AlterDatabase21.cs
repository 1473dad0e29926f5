/*
 * Renames the CheckLists table to Checklist, creates a MissionChecklistState table, adds SSL
 * settings to SynchronizationConfiguration, visibility flags to MessageType and a flag to Mission,
 * and swaps the unique Resource index for a filtered one. Steps run in order because the key,
 * foreign key and index names embed the table name. The old CheckLists keys are dropped before the
 * rename and recreated under Checklist names afterwards. The new table's foreign key to Checklist
 * can only be declared once the renamed table and its primary key exist.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20220928112654_AlterDatabase21")]
    public partial class AlterDatabase21 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key is named after the old table, so it is dropped here and re-added as
            // FK_Checklist_Site_SiteId near the end of Up.
            migrationBuilder.DropForeignKey(
                name: "FK_CheckLists_Site_SiteId",
                table: "CheckLists");

            // The primary key is dropped so it can be recreated as PK_Checklist on the same Id
            // column once the table carries its new name.
            migrationBuilder.DropPrimaryKey(
                name: "PK_CheckLists",
                table: "CheckLists");

            // A rename keeps the rows and indexes, but the indexes keep their old names, which is
            // why the two RenameIndex calls follow.
            migrationBuilder.RenameTable(
                name: "CheckLists",
                newName: "Checklist");

            migrationBuilder.RenameIndex(
                name: "IX_CheckLists_SiteId",
                table: "Checklist",
                newName: "IX_Checklist_SiteId");

            migrationBuilder.RenameIndex(
                name: "IX_CheckLists_Name_SiteId",
                table: "Checklist",
                newName: "IX_Checklist_Name_SiteId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_Checklist",
                table: "Checklist",
                column: "Id");

            // Id defaults to newsequentialid() and the four date columns default to getutcdate(),
            // so an insert that omits them gets a generated key and the current UTC time.
            // CheckListId is the only nullable foreign key column, so a state row can exist
            // without a checklist.
            migrationBuilder.CreateTable(
                name: "MissionChecklistState",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "newsequentialid()"),
                    SiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    DbOperationName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MissionId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CheckListId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CreateDate = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    ModificationDate = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    ExportDate = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    ImportDate = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    DepartmentStationId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionChecklistState", x => x.Id);
                    // Every foreign key here uses Restrict, so deleting a referenced Checklist,
                    // DepartmentStation, Mission or Site fails while state rows still point at it,
                    // instead of cascading.
                    table.ForeignKey(
                        name: "FK_MissionChecklistState_Checklist_CheckListId",
                        column: x => x.CheckListId,
                        principalTable: "Checklist",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MissionChecklistState_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MissionChecklistState_Mission_MissionId",
                        column: x => x.MissionId,
                        principalTable: "Mission",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MissionChecklistState_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Each of the four foreign key columns gets its own non-unique index, one per
            // CreateIndex call.
            migrationBuilder.CreateIndex(
                name: "IX_MissionChecklistState_CheckListId",
                table: "MissionChecklistState",
                column: "CheckListId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionChecklistState_DepartmentStationId",
                table: "MissionChecklistState",
                column: "DepartmentStationId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionChecklistState_MissionId",
                table: "MissionChecklistState",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionChecklistState_SiteId",
                table: "MissionChecklistState",
                column: "SiteId");

            // The Site foreign key is added back on the renamed table with the same Restrict rule
            // it had before the rename.
            migrationBuilder.AddForeignKey(
                name: "FK_Checklist_Site_SiteId",
                table: "Checklist",
                column: "SiteId",
                principalTable: "Site",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // The column is non-nullable, so existing configuration rows are filled with false and
            // SSL starts off for them.
            migrationBuilder.AddColumn<bool>(
                name: "IsSslEnabled",
                table: "SynchronizationConfiguration",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // This and the following SSL columns are nullable with no default, so existing rows
            // get NULL. SslPort is a nullable int for the same reason.
            migrationBuilder.AddColumn<string>(
                name: "SslCertificatePassword",
                table: "SynchronizationConfiguration",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SslCertificatePath",
                table: "SynchronizationConfiguration",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SslCertificateServerName",
                table: "SynchronizationConfiguration",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SslPort",
                table: "SynchronizationConfiguration",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SslServerCaCertificatePath",
                table: "SynchronizationConfiguration",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SslServerCertificateKeyPath",
                table: "SynchronizationConfiguration",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SslServerCertificatePassword",
                table: "SynchronizationConfiguration",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SslServerCertificatePath",
                table: "SynchronizationConfiguration",
                type: "nvarchar(max)",
                nullable: true);

            // Both visibility flags default to true, so every existing message type stays visible
            // in diary mode and normal mode after the migration.
            migrationBuilder.AddColumn<bool>(
                name: "VisibleInDiaryMode",
                table: "MessageType",
                type: "bit",
                nullable: false,
                defaultValue: true);

            migrationBuilder.AddColumn<bool>(
                name: "VisibleInNormalMode",
                table: "MessageType",
                type: "bit",
                nullable: false,
                defaultValue: true);

            // Existing missions get false for this non-nullable flag.
            migrationBuilder.AddColumn<bool>(
                name: "IsElsBeingTakenover",
                table: "Mission",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // The old unique index must be dropped before the replacement is created.
            migrationBuilder.DropIndex(
                name: "IX_Resource_SiteId_ExternalId",
                table: "Resource");

            // The filter limits uniqueness to live rows with a real external id. For example, two
            // rows with the same SiteId and ExternalId "A" are allowed if one has a DeleteDate.
            // Rows with an empty or NULL ExternalId are never indexed, so they may repeat freely.
            migrationBuilder.CreateIndex(
                name: "IX_Resource_SiteId_ExternalId_DeleteDate",
                table: "Resource",
                columns: new[] { "SiteId", "ExternalId", "DeleteDate" },
                unique: true,
                filter: "ExternalId != '' AND ExternalId IS NOT NULL AND DeleteDate IS NULL");
            // The index is dropped again right away so it can be rebuilt under the same name with
            // a narrower filter, since the filter is fixed when the index is created.
            migrationBuilder.DropIndex(
                name: "IX_Resource_SiteId_ExternalId_DeleteDate",
                table: "Resource");

            // This filter also admits only rows where IsSingleMissionResource = 0, so that column
            // must already exist on Resource. For example, two live rows with SiteId S and
            // ExternalId "A" collide when both have 0. If one of them has 1, that row is outside
            // the index and the pair is accepted.
            migrationBuilder.CreateIndex(
                name: "IX_Resource_SiteId_ExternalId_DeleteDate",
                table: "Resource",
                columns: new[] { "SiteId", "ExternalId", "DeleteDate" },
                unique: true,
                filter: "ExternalId != '' AND ExternalId IS NOT NULL AND DeleteDate IS NULL AND IsSingleMissionResource = 0");
        }
    }
}
