/*
 * Adds three non-unique indexes to the Message table when applied and drops the same three by name
 * when reverted, so the names in Down must match Up.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations;

/// <inheritdoc />
[DbContext(typeof(DataEntitiesContext))]
[Migration("20250108132900_EfUpd_Message_Index")]
public partial class EfUpd_Message_Index : Migration {
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder) {
        // Category gets its own index because it is the last column of the composite index below,
        // which cannot serve filters on Category alone.
        migrationBuilder.CreateIndex(
            name: "IX_Message_Category",
            table: "Message",
            column: "Category");

        migrationBuilder.CreateIndex(
            name: "IX_Message_MessageGroupKey",
            table: "Message",
            column: "MessageGroupKey");

        // Column order matters: this index serves filters on leading prefixes, such as
        // MessageGroupKey with ParentMessageId.
        migrationBuilder.CreateIndex(
            name: "IX_Message_MessageGroupKey_ParentMessageId_Category",
            table: "Message",
            columns: ["MessageGroupKey", "ParentMessageId", "Category"]);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder) {
        migrationBuilder.DropIndex(
            name: "IX_Message_Category",
            table: "Message");

        migrationBuilder.DropIndex(
            name: "IX_Message_MessageGroupKey",
            table: "Message");

        // Reverting removes only indexes; columns and rows stay.
        migrationBuilder.DropIndex(
            name: "IX_Message_MessageGroupKey_ParentMessageId_Category",
            table: "Message");
    }
}
