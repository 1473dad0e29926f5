/*
 * EF Core schema migration that adds two nullable GUID columns, one on
 * SynchronizationMasterClients and one on SynchronizationMasterClientMissions, and whose Down
 * removes exactly the columns Up adds, so the two stay paired.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20230804100442_ChangeSyncImplementation")]
    public partial class ChangeSyncImplementation : Migration 
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows already in the table get NULL and no default value is needed.
            migrationBuilder.AddColumn<Guid>(
                name: "LastPublishedGlobalEventId",
                table: "SynchronizationMasterClients",
                type: "uniqueidentifier",
                nullable: true);
            migrationBuilder.AddColumn<Guid>(
                name: "LastPublishedEventId",
                table: "SynchronizationMasterClientMissions",
                type: "uniqueidentifier",
                nullable: true);

        }

        /// <summary>
        /// Dropping the columns discards any GUIDs stored in them, and reapplying Up does not
        /// restore them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "LastPublishedGlobalEventId",
                table: "SynchronizationMasterClients");
            
            migrationBuilder.DropColumn(
                name: "LastPublishedEventId",
                table: "SynchronizationMasterClientMissions");
        }
    }
}
