/*
 * Entity Framework Core migration that adds a non-nullable boolean flag to two synchronization
 * client tables when applied. Down removes both columns again.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20230925082619_AllwaysOffline")]
    public partial class AllwaysOffline : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, the default of false is written into every
            // existing row.
            migrationBuilder.AddColumn<bool>(
                name: "isAlwaysOffline",
                table: "SynchronizationMasterClients",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // The same flag is added to this table, but its name starts with an upper-case letter.
            migrationBuilder.AddColumn<bool>(
                name: "IsAlwaysOffline",
                table: "SynchronizationClient",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each name here must match the spelling used in Up for the rollback to drop that
            // column.
            migrationBuilder.DropColumn(
                name: "isAlwaysOffline",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "IsAlwaysOffline",
                table: "SynchronizationClient");
        }
    }
}
