/*
 * Up creates three link tables in SQL Server, each holding two non-nullable int foreign keys under
 * a composite primary key: checklist to department station, checklist to role, and mission
 * checklist state to role. Every foreign key cascades on delete, so removing either side of a pair
 * also removes the link row. The Checklist, DepartmentStation, Role and MissionChecklistState
 * tables, each with an Id column, must already exist when this runs, or the foreign keys cannot be
 * created.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    public partial class Checklist : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Neither column is nullable, so a row only exists when it names both a checklist and
            // a department station.
            migrationBuilder.CreateTable(
                name: "ChecklistDepartmentStation",
                columns: table => new
                {
                    ChecklistId = table.Column<int>(type: "int", nullable: false),
                    DepartmentStationId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key makes each checklist and station pair unique, so inserting
                    // the pair (3, 7) a second time fails.
                    table.PrimaryKey("PK_ChecklistDepartmentStation", x => new { x.ChecklistId, x.DepartmentStationId });
                    table.ForeignKey(
                        name: "FK_ChecklistDepartmentStation_Checklist_ChecklistId",
                        column: x => x.ChecklistId,
                        principalTable: "Checklist",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // With both foreign keys cascading, deleting either the checklist or the
                    // station removes the link row.
                    table.ForeignKey(
                        name: "FK_ChecklistDepartmentStation_DepartmentStation_DepartmentStationId",
                        column: x => x.DepartmentStationId,
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ChecklistRole",
                columns: table => new
                {
                    ChecklistId = table.Column<int>(type: "int", nullable: false),
                    RoleId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // Same rule as the station table: each checklist and role pair can occur only
                    // once.
                    table.PrimaryKey("PK_ChecklistRole", x => new { x.ChecklistId, x.RoleId });
                    table.ForeignKey(
                        name: "FK_ChecklistRole_Checklist_ChecklistId",
                        column: x => x.ChecklistId,
                        principalTable: "Checklist",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Role is the principal here and in MissionChecklistStateRole, so deleting one
                    // role cascades into both link tables.
                    table.ForeignKey(
                        name: "FK_ChecklistRole_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MissionChecklistStateRole",
                columns: table => new
                {
                    MissionChecklistStateId = table.Column<int>(type: "int", nullable: false),
                    RoleId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with the state column, so it also serves lookups of all roles
                    // for one mission checklist state.
                    table.PrimaryKey("PK_MissionChecklistStateRole", x => new { x.MissionChecklistStateId, x.RoleId });
                    table.ForeignKey(
                        name: "FK_MissionChecklistStateRole_MissionChecklistState_MissionChecklistStateId",
                        column: x => x.MissionChecklistStateId,
                        principalTable: "MissionChecklistState",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MissionChecklistStateRole_Role_RoleId",
                        column: x => x.RoleId,
                        principalTable: "Role",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
