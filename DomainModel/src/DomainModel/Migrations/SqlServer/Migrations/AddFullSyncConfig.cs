/*
 * Entity Framework Core migration for SQL Server that adds a required FullSynchronization flag to
 * the SynchronizationClient table and removes it again on rollback.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260617233330_AddFullSyncConfig")]
    public partial class AddFullSyncConfig : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get false from the default value, so the column can be NOT NULL
            // without failing on a populated table.
            migrationBuilder.AddColumn<bool>(
                name: "FullSynchronization",
                table: "SynchronizationClient",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any stored flag values are lost here, and applying Up again sets every row back to
            // false.
            migrationBuilder.DropColumn(
                name: "FullSynchronization",
                table: "SynchronizationClient");
        }
    }
}
