/*
 * EF Core migration for DataEntitiesContext that adds a nullable VersionNumber text column to
 * SynchronizationMasterClients when applied and drops it when reverted.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20240214141408_AddVersionToSyncClients")]
    public partial class AddVersionToSyncClients : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, existing rows simply receive null, so no default value is needed.
            migrationBuilder.AddColumn<string>(
                name: "VersionNumber",
                table: "SynchronizationMasterClients",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting deletes the column with whatever version values it holds.
            migrationBuilder.DropColumn(
                name: "VersionNumber",
                table: "SynchronizationMasterClients");
        }
    }
}
