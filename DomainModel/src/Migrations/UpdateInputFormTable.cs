/*
 * Creates four SQL Server tables for user input forms, gates, steps and step location map entries,
 * keyed by GUID EntityKey columns and linked by foreign keys. Up creates the tables in dependency
 * order and indexes each foreign key column. It then adds the step table's three outgoing keys
 * last, because one of them points at a table that itself references steps. Down undoes this in
 * reverse, so constraint names must stay identical in both methods.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Migrations
{
    using System;
    using DomainModel;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;

    /// <inheritdoc />
    public partial class UpdateInputFormTable : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Forms form a tree through the nullable FormParent_EntityKey; a null parent marks a
            // root form. Id is an identity column seeded at 1 with step 1, separate from the GUID
            // key.
            migrationBuilder.CreateTable(
                name: "CalbevikUserInputForm",
                columns: table => new
                {
                    EntityKey = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    FormParent_EntityKey = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the GUID EntityKey, not the generated Id, which gets no key or
                    // unique constraint here.
                    table.PrimaryKey("PK_CalbevikUserInputForm", x => x.EntityKey);
                    // No onDelete is given, so the database uses no action: deleting a form that
                    // is still another form's parent fails until the child's FormParent_EntityKey
                    // is cleared or the child is removed.
                    table.ForeignKey(
                        name: "FK_CalbevikUserInputForm_CalbevikUserInputForm_FormParent_EntityKey",
                        column: x => x.FormParent_EntityKey,
                        principalTable: "CalbevikUserInputForm",
                        principalColumn: "EntityKey");
                });

            // Each gate must belong to exactly one form, since the column is not nullable.
            // Deleting a form cascades to its gates.
            migrationBuilder.CreateTable(
                name: "CalbevikUserInputGate",
                columns: table => new
                {
                    EntityKey = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    UserInputForm_EntityKey = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CalbevikUserInputGate", x => x.EntityKey);
                    table.ForeignKey(
                        name: "FK_CalbevikUserInputGate_CalbevikUserInputForm_UserInputForm_EntityKey",
                        column: x => x.UserInputForm_EntityKey,
                        principalTable: "CalbevikUserInputForm",
                        principalColumn: "EntityKey",
                        onDelete: ReferentialAction.Cascade);
                });

            // A step requires its form and is deleted with it. The three nullable keys get their
            // constraints only at the end of Up, once every target table exists.
            // UserInputFormEntityKey has no underscore, unlike the gate table's column.
            migrationBuilder.CreateTable(
                name: "CalbevikUserInputStep",
                columns: table => new
                {
                    EntityKey = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    UserInputFormEntityKey = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    StepContext_EntityKey = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    StepLocationMap_EntityKey = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    StepTarget_EntityKey = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CalbevikUserInputStep", x => x.EntityKey);
                    table.ForeignKey(
                        name: "FK_CalbevikUserInputStep_CalbevikUserInputForm_UserInputFormEntityKey",
                        column: x => x.UserInputFormEntityKey,
                        principalTable: "CalbevikUserInputForm",
                        principalColumn: "EntityKey",
                        onDelete: ReferentialAction.Cascade);
                });

            // Entries require a step and are deleted with it, while a step may point back at one
            // entry through StepLocationMap_EntityKey. This makes the two tables reference each
            // other in a cycle. StepLocation is nvarchar(max), so it cannot be an index key
            // column.
            migrationBuilder.CreateTable(
                name: "CalbevikUserInputStepLocationMapEntry",
                columns: table => new
                {
                    EntityKey = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    StepLocation = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserInputStepEntityKey = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CalbevikUserInputStepLocationMapEntry", x => x.EntityKey);
                    table.ForeignKey(
                        name: "FK_CalbevikUserInputStepLocationMapEntry_CalbevikUserInputStep_UserInputStepEntityKey",
                        column: x => x.UserInputStepEntityKey,
                        principalTable: "CalbevikUserInputStep",
                        principalColumn: "EntityKey",
                        onDelete: ReferentialAction.Cascade);
                });

            // SQL Server does not index foreign key columns by itself. These indexes serve joins
            // and the checks made when a referenced row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_CalbevikUserInputForm_FormParent_EntityKey",
                table: "CalbevikUserInputForm",
                column: "FormParent_EntityKey");

            migrationBuilder.CreateIndex(
                name: "IX_CalbevikUserInputGate_UserInputForm_EntityKey",
                table: "CalbevikUserInputGate",
                column: "UserInputForm_EntityKey");

            migrationBuilder.CreateIndex(
                name: "IX_CalbevikUserInputStep_StepContext_EntityKey",
                table: "CalbevikUserInputStep",
                column: "StepContext_EntityKey");

            migrationBuilder.CreateIndex(
                name: "IX_CalbevikUserInputStep_StepLocationMap_EntityKey",
                table: "CalbevikUserInputStep",
                column: "StepLocationMap_EntityKey");

            migrationBuilder.CreateIndex(
                name: "IX_CalbevikUserInputStep_StepTarget_EntityKey",
                table: "CalbevikUserInputStep",
                column: "StepTarget_EntityKey");

            migrationBuilder.CreateIndex(
                name: "IX_CalbevikUserInputStep_UserInputFormEntityKey",
                table: "CalbevikUserInputStep",
                column: "UserInputFormEntityKey");

            migrationBuilder.CreateIndex(
                name: "IX_CalbevikUserInputStepLocationMapEntry_UserInputStepEntityKey",
                table: "CalbevikUserInputStepLocationMapEntry",
                column: "UserInputStepEntityKey");

            // StepContext_EntityKey has no cascade. Cascading here would give steps a second
            // cascade path from forms through gates, which SQL Server rejects. Deleting a gate
            // still used as a step's context fails instead.
            migrationBuilder.AddForeignKey(
                name: "FK_CalbevikUserInputStep_CalbevikUserInputGate_StepContext_EntityKey",
                table: "CalbevikUserInputStep",
                column: "StepContext_EntityKey",
                principalTable: "CalbevikUserInputGate",
                principalColumn: "EntityKey");

            // This closes the cycle with the entry table. Deleting a step still cascades to its
            // entries, but deleting an entry that a step points at fails until that step's
            // StepLocationMap_EntityKey is cleared.
            migrationBuilder.AddForeignKey(
                name: "FK_CalbevikUserInputStep_CalbevikUserInputStepLocationMapEntry_StepLocationMap_EntityKey",
                table: "CalbevikUserInputStep",
                column: "StepLocationMap_EntityKey",
                principalTable: "CalbevikUserInputStepLocationMapEntry",
                principalColumn: "EntityKey");

            // A step can name two gates, context and target, and both may be the same gate. Like
            // the context key, this one does not cascade.
            migrationBuilder.AddForeignKey(
                name: "FK_CalbevikUserInputStep_CalbevikUserInputGate_StepTarget_EntityKey",
                table: "CalbevikUserInputStep",
                column: "StepTarget_EntityKey",
                principalTable: "CalbevikUserInputGate",
                principalColumn: "EntityKey");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The three keys added last in Up go first. Otherwise dropping the gate or entry table
            // would fail while steps still reference them.
            migrationBuilder.DropForeignKey(
                name: "FK_CalbevikUserInputStep_CalbevikUserInputGate_StepContext_EntityKey",
                table: "CalbevikUserInputStep");

            migrationBuilder.DropForeignKey(
                name: "FK_CalbevikUserInputStep_CalbevikUserInputStepLocationMapEntry_StepLocationMap_EntityKey",
                table: "CalbevikUserInputStep");

            migrationBuilder.DropForeignKey(
                name: "FK_CalbevikUserInputStep_CalbevikUserInputGate_StepTarget_EntityKey",
                table: "CalbevikUserInputStep");

            // Gates can go first because the only constraint pointing at them was just dropped.
            migrationBuilder.DropTable(
                name: "CalbevikUserInputGate");

            // Entries go before steps because each entry still references its step.
            migrationBuilder.DropTable(
                name: "CalbevikUserInputStepLocationMapEntry");

            migrationBuilder.DropTable(
                name: "CalbevikUserInputStep");

            // Forms go last because gates and steps referenced them. The self-referencing key is
            // dropped along with the table.
            migrationBuilder.DropTable(
                name: "CalbevikUserInputForm");
        }
    }
}
