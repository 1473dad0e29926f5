/*
 * Reshapes mission checklist storage in the public schema. Up detaches MissionChecklistState from
 * the Checklist table, drops its Items text column, and creates a MissionChecklistItem table whose
 * rows each belong to one state row. Down undoes these steps in roughly reverse order, so each
 * constraint is removed before the objects it depends on.
 */
namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DataEntitiesContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20260619132818_Added_MissionChecklistItems")]
    public partial class Added_MissionChecklistItems : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The foreign key references CheckListId, so it is dropped before the rename and the
            // nullability change that follow.
            migrationBuilder.DropForeignKey(
                name: "FK_MissionChecklistState_Checklist_CheckListId",
                table: "MissionChecklistState",
                schema: "public");

            migrationBuilder.DropIndex(
                name: "IX_MissionChecklistState_CheckListId",
                table: "MissionChecklistState",
                schema: "public");

            // Values stored in Items are discarded here, and none of them are copied into the new
            // item table.
            migrationBuilder.DropColumn(
                name: "Items",
                table: "MissionChecklistState",
                schema: "public");

            // Only the letter case changes, but PostgreSQL treats quoted identifiers as
            // case-sensitive, so this is a real rename.
            migrationBuilder.RenameColumn(
                name: "CheckListId",
                table: "MissionChecklistState",
                newName: "ChecklistId",
                schema: "public");

            // Once nullable, a state row can exist without a checklist id, and no foreign key
            // constrains the value any longer.
            migrationBuilder.AlterColumn<System.Guid>(
                name: "ChecklistId",
                table: "MissionChecklistState",
                type: "uuid",
                nullable: true,
                oldClrType: typeof(System.Guid),
                oldType: "uuid",
                schema: "public");

            // Item rows carry a text and a flag per entry. Their CheckListId points at
            // MissionChecklistState.Id, not at Checklist.
            migrationBuilder.CreateTable(
                name: "MissionChecklistItem",
                schema: "public",
                columns: table => new
                {
                    Id = table.Column<System.Guid>(type: "uuid", nullable: false),
                    CheckListId = table.Column<System.Guid>(type: "uuid", nullable: false),
                    Text = table.Column<string>(type: "text", nullable: true),
                    Boolean = table.Column<bool>(type: "boolean", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MissionChecklistItem", x => x.Id);
                    // Because of Cascade, deleting a state row also deletes all of its items.
                    table.ForeignKey(
                        name: "FK_MissionChecklistItem_MissionChecklistState_CheckListId",
                        column: x => x.CheckListId,
                        principalSchema: "public",
                        principalTable: "MissionChecklistState",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });

            // The index supports finding the items of one state row.
            migrationBuilder.CreateIndex(
                name: "IX_MissionChecklistItem_CheckListId",
                table: "MissionChecklistItem",
                column: "CheckListId",
                schema: "public");
        }

        /// <inheritdoc />
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // This table is dropped first because its foreign key depends on
            // MissionChecklistState.
            migrationBuilder.DropTable(
                name: "MissionChecklistItem",
                schema: "public");

            migrationBuilder.RenameColumn(
                name: "ChecklistId",
                table: "MissionChecklistState",
                newName: "CheckListId",
                schema: "public");

            // Making the column required again needs a value for rows that became null, and the
            // default supplies it.
            migrationBuilder.AlterColumn<System.Guid>(
                name: "CheckListId",
                table: "MissionChecklistState",
                type: "uuid",
                nullable: false,
                defaultValue: new System.Guid("00000000-0000-0000-0000-000000000000"),
                oldClrType: typeof(System.Guid),
                oldType: "uuid",
                oldNullable: true,
                schema: "public");

            // Items comes back as an empty nullable column, and the dropped item rows are not
            // restored into it.
            migrationBuilder.AddColumn<string>(
                name: "Items",
                table: "MissionChecklistState",
                type: "text",
                nullable: true,
                schema: "public");

            migrationBuilder.CreateIndex(
                name: "IX_MissionChecklistState_CheckListId",
                table: "MissionChecklistState",
                column: "CheckListId",
                schema: "public");

            // Restrict blocks deleting a Checklist row while any state row still references it.
            migrationBuilder.AddForeignKey(
                name: "FK_MissionChecklistState_Checklist_CheckListId",
                table: "MissionChecklistState",
                column: "CheckListId",
                schema: "public",
                principalSchema: "public",
                principalTable: "Checklist",
                principalColumn: "Id",
                onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Restrict);
        }
    }
}
