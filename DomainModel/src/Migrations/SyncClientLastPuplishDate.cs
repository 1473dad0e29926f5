/*
 * Adds two nullable datetime2 columns to SynchronizationMasterClients for the publish dates of
 * each client's last mission and global events, then fills them from SynchronizationMasterEvents
 * by matching the existing event id columns. The columns must be added before the UPDATE
 * statements run, since those statements write into them.
 */
using System;
using System.Text.Json.Nodes;
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20240423115522_SyncClientLastPuplishDate")]
    public partial class SyncClientLastPuplishDate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows can take the new column before the backfill runs.
            migrationBuilder.AddColumn<DateTime>(
                name: "LastPublishedGlobalEventDate",
                table: "SynchronizationMasterClients",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "LastPublishedMissionEventDate",
                table: "SynchronizationMasterClients",
                type: "datetime2",
                nullable: true);

            // ISNULL falls back to the current UTC time when the id is null or matches no event,
            // so after Up every existing row holds a date.
            migrationBuilder.Sql("Update [SynchronizationMasterClients] Set [SynchronizationMasterClients].LastPublishedMissionEventDate =ISNULL( (Select PublishDate  From SynchronizationMasterEvents Where SynchronizationMasterClients.LastPublishedMissionEventId = SynchronizationMasterEvents.Id),GETUTCDATE());");
            migrationBuilder.Sql("Update [SynchronizationMasterClients] Set [SynchronizationMasterClients].LastPublishedGlobalEventDate   =ISNULL((Select PublishDate  From SynchronizationMasterEvents Where SynchronizationMasterClients.LastPublishedGlobalEventId = SynchronizationMasterEvents.Id),GETUTCDATE());");

        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removes only the date columns and their backfilled values; the event id columns
            // remain.
            migrationBuilder.DropColumn(
                name: "LastPublishedGlobalEventDate",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "LastPublishedMissionEventDate",
                table: "SynchronizationMasterClients");
        }
    }
}
