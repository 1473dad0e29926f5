/*
 * EF Core migration for SQL Server that moves checklist items out of the Items text column on
 * MissionChecklistState into a new MissionChecklistItem table with one row per item, and detaches
 * state rows from the Checklist table. Up removes the foreign key and index on the checklist
 * column before changing that column, then creates the child table keyed back to the state row.
 * Down undoes these steps in reverse order, re-adding Items as an empty column, so item rows are
 * not carried back.
 */
#pragma warning disable CA1861
#pragma warning disable 1591

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::DomainModel.DataEntitiesContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20260617135816_Added_MissionChecklistItems")]
    public partial class Added_MissionChecklistItems : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // SQL Server rejects changing a column's nullability while an index or foreign key
            // depends on it, so both are dropped before the AlterColumn below, and Up does not
            // recreate them.
            migrationBuilder.DropForeignKey(
                name: "FK_MissionChecklistState_Checklist_CheckListId",
                table: "MissionChecklistState");

            migrationBuilder.DropIndex(
                name: "IX_MissionChecklistState_CheckListId",
                table: "MissionChecklistState");

            // Whatever Items held is discarded here; no step copies it into the new table.
            migrationBuilder.DropColumn(
                name: "Items",
                table: "MissionChecklistState");

            // Only the casing of the name changes.
            migrationBuilder.RenameColumn(
                name: "CheckListId",
                table: "MissionChecklistState",
                newName: "ChecklistId");

            // With the foreign key gone and the column now nullable, a state row may have no
            // checklist or hold a Guid not found in Checklist.
            migrationBuilder.AlterColumn<global::System.Guid>(
                name: "ChecklistId",
                table: "MissionChecklistState",
                type: "uniqueidentifier",
                nullable: true,
                oldClrType: typeof(global::System.Guid),
                oldType: "uniqueidentifier");

            migrationBuilder.CreateTable(
                name: "MissionChecklistItem",
                columns: table => new
                {
                    Id = table.Column<global::System.Guid>(type: "uniqueidentifier", nullable: false),
                    CheckListId = table.Column<global::System.Guid>(type: "uniqueidentifier", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsComplete = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionChecklistItem", x => x.Id);
                    // Cascade means deleting a MissionChecklistState row also deletes its item
                    // rows.
                    table.ForeignKey(
                        name: "FK_MissionChecklistItem_MissionChecklistState_CheckListId",
                        column: x => x.CheckListId,
                        principalTable: "MissionChecklistState",
                        principalColumn: "Id",
                        onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });

            // Indexing the foreign key column serves both lookups of a state's items and the
            // cascade delete.
            migrationBuilder.CreateIndex(
                name: "IX_MissionChecklistItem_CheckListId",
                table: "MissionChecklistItem",
                column: "CheckListId");
        }

        /// <inheritdoc />
        protected override void Down(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Dropping the child table first also removes its foreign key into
            // MissionChecklistState before that table is changed.
            migrationBuilder.DropTable(
                name: "MissionChecklistItem");

            migrationBuilder.RenameColumn(
                name: "ChecklistId",
                table: "MissionChecklistState",
                newName: "CheckListId");

            // Rows whose checklist column is null need a value before it can become non-nullable,
            // hence the default supplied here.
            migrationBuilder.AlterColumn<global::System.Guid>(
                name: "CheckListId",
                table: "MissionChecklistState",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new global::System.Guid("00000000-0000-0000-0000-000000000000"),
                oldClrType: typeof(global::System.Guid),
                oldType: "uniqueidentifier",
                oldNullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Items",
                table: "MissionChecklistState",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_MissionChecklistState_CheckListId",
                table: "MissionChecklistState",
                column: "CheckListId");

            // Restrict blocks deleting a referenced Checklist row, and adding this key fails if
            // any state row points to an Id missing from Checklist.
            migrationBuilder.AddForeignKey(
                name: "FK_MissionChecklistState_Checklist_CheckListId",
                table: "MissionChecklistState",
                column: "CheckListId",
                principalTable: "Checklist",
                principalColumn: "Id",
                onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Restrict);
        }
    }
}
