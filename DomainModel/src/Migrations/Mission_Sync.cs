/*
 * Moves the nullable last-published timestamp from the SynchronizationMasterClients table to the
 * SynchronizationMasterClientMissions table on upgrade, and reverses that move on downgrade.
 */
#nullable disable

using System;
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20240924092241_Mission_Sync")]
    public partial class Mission_Sync : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Any stored values are discarded here, and no step copies them into the new column.
            migrationBuilder.DropColumn(
                name: "LastPublishedMissionEventDate",
                table: "SynchronizationMasterClients");

            // Nullable, so existing mission rows start as null and no default value is needed.
            migrationBuilder.AddColumn<DateTime>(
                name: "LastPublishedDate",
                table: "SynchronizationMasterClientMissions",
                type: "datetime2",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Undoes the two Up steps in reverse order.
            migrationBuilder.DropColumn(
                name: "LastPublishedDate",
                table: "SynchronizationMasterClientMissions");

            // Every row gets null here, because the earlier values were dropped.
            migrationBuilder.AddColumn<DateTime>(
                name: "LastPublishedMissionEventDate",
                table: "SynchronizationMasterClients",
                type: "datetime2",
                nullable: true);
        }
    }
}
