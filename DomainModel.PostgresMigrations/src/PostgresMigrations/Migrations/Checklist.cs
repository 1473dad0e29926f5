/*
 * Up adds a non-null boolean flag to Checklist and creates three link tables: Checklist to
 * DepartmentStation, Checklist to Role, and MissionChecklistState to Role. Each link table is
 * keyed on its pair of ids, cascades deletes from both sides, and gets an index on its second id.
 * Down drops the three tables and then the column, reversing Up. The Checklist, DepartmentStation,
 * Role and MissionChecklistState tables must already exist, because the new foreign keys reference
 * their Id columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260820111557_Checklist")]
    public partial class Checklist : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of false fills every existing row. Without it, adding a NOT NULL column
            // to a table that already has rows would fail in PostgreSQL.
            migrationBuilder.AddColumn<bool>(
                name: "AddOnMissionKeywordMatch",
                schema: "public",
                table: "Checklist",
                type: "boolean",
                nullable: false,
                defaultValue: false);

            // Both foreign keys cascade, so deleting a checklist or station removes its link rows.
            migrationBuilder.CreateTable(
                name: "ChecklistDepartmentStation",
                schema: "public",
                columns: table => new
                {
                    ChecklistId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key rejects a second row for the same checklist and station
                    // pair. Because ChecklistId leads the key, the key also serves lookups by
                    // checklist, so only DepartmentStationId gets its own index below.
                    table.PrimaryKey("PK_ChecklistDepartmentStation", x => new { x.ChecklistId, x.DepartmentStationId });
                    table.ForeignKey(
                        name: "FK_ChecklistDepartmentStation_Checklist_ChecklistId",
                        column: x => x.ChecklistId,
                        principalSchema: "public",
                        principalTable: "Checklist",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The name is cut short with a tilde to stay within PostgreSQL's identifier
                    // length. It must stay exactly as written to match the constraint in the
                    // database.
                    table.ForeignKey(
                        name: "FK_ChecklistDepartmentStation_DepartmentStation_DepartmentStat~",
                        column: x => x.DepartmentStationId,
                        principalSchema: "public",
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table has the same shape for roles, so deleting either a checklist or a role
            // removes its link rows.
            migrationBuilder.CreateTable(
                name: "ChecklistRole",
                schema: "public",
                columns: table => new
                {
                    ChecklistId = table.Column<Guid>(type: "uuid", nullable: false),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    // A repeated pair such as the same role added twice to one checklist violates
                    // this key and is rejected.
                    table.PrimaryKey("PK_ChecklistRole", x => new { x.ChecklistId, x.RoleId });
                    table.ForeignKey(
                        name: "FK_ChecklistRole_Checklist_ChecklistId",
                        column: x => x.ChecklistId,
                        principalSchema: "public",
                        principalTable: "Checklist",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ChecklistRole_Role_RoleId",
                        column: x => x.RoleId,
                        principalSchema: "public",
                        principalTable: "Role",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table links a mission checklist state, rather than a checklist, to roles.
            // Removing a state cascades to its rows here.
            migrationBuilder.CreateTable(
                name: "MissionChecklistStateRole",
                schema: "public",
                columns: table => new
                {
                    MissionChecklistStateId = table.Column<Guid>(type: "uuid", nullable: false),
                    RoleId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionChecklistStateRole", x => new { x.MissionChecklistStateId, x.RoleId });
                    table.ForeignKey(
                        name: "FK_MissionChecklistStateRole_MissionChecklistState_MissionChec~",
                        column: x => x.MissionChecklistStateId,
                        principalSchema: "public",
                        principalTable: "MissionChecklistState",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a role cascades into both this table and ChecklistRole.
                    table.ForeignKey(
                        name: "FK_MissionChecklistStateRole_Role_RoleId",
                        column: x => x.RoleId,
                        principalSchema: "public",
                        principalTable: "Role",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This index lets searches by station, and the cascade from a deleted station, find
            // rows without scanning, since the primary key leads with ChecklistId.
            migrationBuilder.CreateIndex(
                name: "IX_ChecklistDepartmentStation_DepartmentStationId",
                schema: "public",
                table: "ChecklistDepartmentStation",
                column: "DepartmentStationId");

            // This index covers the role side of ChecklistRole for the same reason.
            migrationBuilder.CreateIndex(
                name: "IX_ChecklistRole_RoleId",
                schema: "public",
                table: "ChecklistRole",
                column: "RoleId");

            // The key leads with MissionChecklistStateId, so lookups and cascades by role need
            // this index.
            migrationBuilder.CreateIndex(
                name: "IX_MissionChecklistStateRole_RoleId",
                schema: "public",
                table: "MissionChecklistStateRole",
                column: "RoleId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a table also drops its keys, foreign keys and indexes, so Down needs no
            // separate steps for them. Any link rows are lost.
            migrationBuilder.DropTable(
                name: "ChecklistDepartmentStation",
                schema: "public");

            migrationBuilder.DropTable(
                name: "ChecklistRole",
                schema: "public");

            migrationBuilder.DropTable(
                name: "MissionChecklistStateRole",
                schema: "public");

            // The column is dropped last, mirroring Up, and its stored flags are lost on rollback.
            migrationBuilder.DropColumn(
                name: "AddOnMissionKeywordMatch",
                schema: "public",
                table: "Checklist");
        }
    }
}
