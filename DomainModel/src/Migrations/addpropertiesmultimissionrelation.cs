/*
 * An Entity Framework Core migration that lets a Mission row point to another Mission as its
 * parent. Up adds a nullable ParentMissionId column, indexes it and ties it to Mission.Id with a
 * foreign key; Down undoes these steps in reverse order.
 */
namespace Migrations
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::DomainModel.DataEntitiesContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20230831072645_add-properties-multi-mission-relation")]
    public partial class addpropertiesmultimissionrelation : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows need no value and a mission may have no parent.
            migrationBuilder.AddColumn<global::System.Guid>(
                name: "ParentMissionId",
                table: "Mission",
                type: "uniqueidentifier",
                nullable: true);

            // Indexes the foreign key column so that finding a parent's child missions doesn't
            // scan the table.
            migrationBuilder.CreateIndex(
                name: "IX_Mission_ParentMissionId",
                table: "Mission",
                column: "ParentMissionId");

            // Self-reference with NoAction means the database rejects deleting a mission that
            // still has children, rather than cascading or clearing the link.
            migrationBuilder.AddForeignKey(
                name: "FK_Mission_Mission_ParentMissionId",
                table: "Mission",
                column: "ParentMissionId",
                principalTable: "Mission",
                principalColumn: "Id",
                onUpdate: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.NoAction,
                onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.NoAction);
        }

        /// <inheritdoc />
        protected override void Down(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The constraint goes first, since the column can't be dropped while the constraint
            // depends on it.
            migrationBuilder.DropForeignKey(
                name: "FK_Mission_Mission_ParentMissionId",
                table: "Mission");

            migrationBuilder.DropIndex(
                name: "IX_Mission_ParentMissionId",
                table: "Mission");

            // Any stored parent links are lost here.
            migrationBuilder.DropColumn(
                name: "ParentMissionId",
                table: "Mission");
        }
    }
}
