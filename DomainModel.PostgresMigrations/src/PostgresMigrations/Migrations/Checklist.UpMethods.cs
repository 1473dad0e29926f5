/*
 * Defines the up-migration steps that create three link tables in the public schema, pairing
 * checklists with department stations, checklists with roles, and mission checklist states with
 * roles. Each method adds one CreateTable operation to the MigrationBuilder it is given and
 * returns nothing. Whatever calls them must do so after the Checklist, DepartmentStation, Role and
 * MissionChecklistState tables exist, because every table declares foreign keys to their Id
 * columns. Each row is a pair of non-null bigint ids, and both foreign keys cascade on delete.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    public partial class Checklist : Migration
    {
        #region Up methods

        /// <summary>
        /// Builds up-migration operations for Create Table ChecklistDepartmentStation.
        /// </summary>
        private void AddTable_ChecklistDepartmentStation_Up(MigrationBuilder migrationBuilder)
        {
            // Both columns are non-null bigint with no default, so every inserted link must supply
            // both ids.
            migrationBuilder.CreateTable(
                        name: "ChecklistDepartmentStation",
                        schema: "public",
                        columns: table => new
                        {
                                    ChecklistId = table.Column<long>(type: "bigint", nullable: false),
                                    DepartmentStationId = table.Column<long>(type: "bigint", nullable: false)
                        },
                        constraints: table =>
                        {
                            // The composite key makes each checklist and station pair unique, so
                            // inserting the same pair twice fails instead of producing a duplicate
                            // link.
                            table.PrimaryKey("PK_ChecklistDepartmentStation", x => new { x.ChecklistId, x.DepartmentStationId });
                            // Deleting a Checklist row deletes its station links. NoAction on
                            // update means changing a referenced checklist Id while links point at
                            // it is rejected.
                            table.ForeignKey(
                                        name: "FK_ChecklistDepartmentStation_Checklist_ChecklistId",
                                        column: x => x.ChecklistId,
                                        principalTable: "Checklist",
                                        principalColumn: "Id",
                                        principalSchema: "public",
                                        onDelete: ReferentialAction.Cascade,
                                        onUpdate: ReferentialAction.NoAction);
                            // The constraint name is cut to 63 characters and ends in "~", which
                            // keeps it within the PostgreSQL identifier limit. A later migration
                            // that drops this key must use the same shortened name.
                            table.ForeignKey(
                                        name: "FK_ChecklistDepartmentStation_DepartmentStation_DepartmentStat~",
                                        column: x => x.DepartmentStationId,
                                        principalTable: "DepartmentStation",
                                        principalColumn: "Id",
                                        principalSchema: "public",
                                        onDelete: ReferentialAction.Cascade,
                                        onUpdate: ReferentialAction.NoAction);
                        });
        }

        /// <summary>
        /// Builds up-migration operations for Create Table ChecklistRole.
        /// </summary>
        private void AddTable_ChecklistRole_Up(MigrationBuilder migrationBuilder)
        {
            // ChecklistRole has the same shape as ChecklistDepartmentStation, with RoleId taking
            // the place of the station id.
            migrationBuilder.CreateTable(
                        name: "ChecklistRole",
                        schema: "public",
                        columns: table => new
                        {
                                    ChecklistId = table.Column<long>(type: "bigint", nullable: false),
                                    RoleId = table.Column<long>(type: "bigint", nullable: false)
                        },
                        constraints: table =>
                        {
                            // Keying on both ids allows at most one row per checklist and role
                            // pair.
                            table.PrimaryKey("PK_ChecklistRole", x => new { x.ChecklistId, x.RoleId });
                            // Cascade on delete removes a checklist's role links together with the
                            // checklist itself.
                            table.ForeignKey(
                                        name: "FK_ChecklistRole_Checklist_ChecklistId",
                                        column: x => x.ChecklistId,
                                        principalTable: "Checklist",
                                        principalColumn: "Id",
                                        principalSchema: "public",
                                        onDelete: ReferentialAction.Cascade,
                                        onUpdate: ReferentialAction.NoAction);
                            // Deleting a Role row also removes its checklist links. The same Role
                            // table is referenced again by MissionChecklistStateRole below, so
                            // deleting a role clears rows in both tables.
                            table.ForeignKey(
                                        name: "FK_ChecklistRole_Role_RoleId",
                                        column: x => x.RoleId,
                                        principalTable: "Role",
                                        principalColumn: "Id",
                                        principalSchema: "public",
                                        onDelete: ReferentialAction.Cascade,
                                        onUpdate: ReferentialAction.NoAction);
                        });
        }

        /// <summary>
        /// Builds up-migration operations for Create Table MissionChecklistStateRole.
        /// </summary>
        private void AddTable_MissionChecklistStateRole_Up(MigrationBuilder migrationBuilder)
        {
            // This link table attaches roles to mission checklist states instead of to checklists,
            // so it depends on MissionChecklistState existing before it is created.
            migrationBuilder.CreateTable(
                        name: "MissionChecklistStateRole",
                        schema: "public",
                        columns: table => new
                        {
                                    MissionChecklistStateId = table.Column<long>(type: "bigint", nullable: false),
                                    RoleId = table.Column<long>(type: "bigint", nullable: false)
                        },
                        constraints: table =>
                        {
                            // The composite key allows a given role at most once per mission
                            // checklist state.
                            table.PrimaryKey("PK_MissionChecklistStateRole", x => new { x.MissionChecklistStateId, x.RoleId });
                            // This name is also shortened to 63 characters with a trailing "~".
                            // Deleting a MissionChecklistState row cascades to its role links.
                            table.ForeignKey(
                                        name: "FK_MissionChecklistStateRole_MissionChecklistState_MissionChec~",
                                        column: x => x.MissionChecklistStateId,
                                        principalTable: "MissionChecklistState",
                                        principalColumn: "Id",
                                        principalSchema: "public",
                                        onDelete: ReferentialAction.Cascade,
                                        onUpdate: ReferentialAction.NoAction);
                            // Each role foreign key in this file uses the same cascade-on-delete
                            // and no-action-on-update rules.
                            table.ForeignKey(
                                        name: "FK_MissionChecklistStateRole_Role_RoleId",
                                        column: x => x.RoleId,
                                        principalTable: "Role",
                                        principalColumn: "Id",
                                        principalSchema: "public",
                                        onDelete: ReferentialAction.Cascade,
                                        onUpdate: ReferentialAction.NoAction);
                        });
        }
        #endregion
    }
}
