/*
 * Reverts a schema change: it restores the Resource unique index to its SiteId and ExternalId
 * form, drops columns from Mission, MessageType and SynchronizationConfiguration, drops the
 * MissionChecklistState table, and renames Checklist back to CheckLists. The builder applies
 * operations in the order they are added, so the Checklist foreign key and primary key are removed
 * before the rename and re-added under the old names afterwards.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata.Internal;
using DomainModel;
#nullable disable

namespace DomainModel.Migrations
{
    public partial class AlterDatabase21 : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_Resource_SiteId_ExternalId_DeleteDate",
                table: "Resource");

            migrationBuilder.CreateIndex(
                name: "IX_Resource_SiteId_ExternalId_DeleteDate",
                table: "Resource",
                columns: new[] { "SiteId", "ExternalId", "DeleteDate" },
                unique: true,
                filter: "ExternalId != '' AND ExternalId IS NOT NULL AND DeleteDate IS NULL");

            migrationBuilder.DropIndex(
                name: "IX_Resource_SiteId_ExternalId_DeleteDate",
                table: "Resource");

            // The restored index ignores DeleteDate, so soft-deleted rows count toward uniqueness
            // again. For example, two Resource rows with the same SiteId and ExternalId "A", one
            // of them deleted, both pass the filter, and creating the index fails while such rows
            // exist.
            migrationBuilder.CreateIndex(
                name: "IX_Resource_SiteId_ExternalId",
                table: "Resource",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "ExternalId != '' AND ExternalId IS NOT NULL");

            // Dropping a column discards its stored values, and running Up again recreates the
            // column without that data.
            migrationBuilder.DropColumn(
                name: "IsElsBeingTakenover",
                table: "Mission");

            migrationBuilder.DropColumn(
                name: "VisibleInDiaryMode",
                table: "MessageType");

            migrationBuilder.DropColumn(
                name: "VisibleInNormalMode",
                table: "MessageType");

            // The SSL settings columns dropped from here onward are removed together with any
            // certificate paths, passwords and ports stored in them.
            migrationBuilder.DropColumn(
                name: "IsSslEnabled",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "SslCertificatePassword",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "SslCertificatePath",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "SslCertificateServerName",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "SslPort",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "SslServerCaCertificatePath",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "SslServerCertificateKeyPath",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "SslServerCertificatePassword",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "SslServerCertificatePath",
                table: "SynchronizationConfiguration");

            // The constraint name embeds the table name, so the foreign key is removed before the
            // rename and re-added with the CheckLists name at the end.
            migrationBuilder.DropForeignKey(
                name: "FK_Checklist_Site_SiteId",
                table: "Checklist");

            // Dropping the table deletes all of its rows.
            migrationBuilder.DropTable(
                name: "MissionChecklistState");

            migrationBuilder.DropPrimaryKey(
                name: "PK_Checklist",
                table: "Checklist");

            // Renaming the table keeps its rows but not the index names, which are renamed
            // separately below.
            migrationBuilder.RenameTable(
                name: "Checklist",
                newName: "CheckLists");

            migrationBuilder.RenameIndex(
                name: "IX_Checklist_SiteId",
                table: "CheckLists",
                newName: "IX_CheckLists_SiteId");

            migrationBuilder.RenameIndex(
                name: "IX_Checklist_Name_SiteId",
                table: "CheckLists",
                newName: "IX_CheckLists_Name_SiteId");

            migrationBuilder.AddPrimaryKey(
                name: "PK_CheckLists",
                table: "CheckLists",
                column: "Id");

            // With Restrict, the database refuses to delete a Site row while any CheckLists row
            // still references it.
            migrationBuilder.AddForeignKey(
                name: "FK_CheckLists_Site_SiteId",
                table: "CheckLists",
                column: "SiteId",
                principalTable: "Site",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
