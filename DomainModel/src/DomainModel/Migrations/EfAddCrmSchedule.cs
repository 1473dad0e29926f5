/*
 * Reverts the CRM shift schedule migration by dropping its three tables: schedule entries first,
 * then shift definitions, then schedules.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class EfAddCrmSchedule : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Entries go first: if they hold foreign keys to the other two tables, dropping those
            // tables earlier would fail.
            migrationBuilder.DropTable(
                name: "CrmShiftScheduleEntry");

            migrationBuilder.DropTable(
                name: "CrmShiftDefinition");

            migrationBuilder.DropTable(
                name: "CrmShiftSchedule");
        }
    }
}
