using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    public partial class EfPgSessionTables : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting drops both tables and permanently deletes their rows; reapplying the
            // migration recreates the tables empty.
            migrationBuilder.DropTable(
                name: "UserRolesAndMissionsStatus",
                schema: "public");

            migrationBuilder.DropTable(
                name: "UserSessionData",
                schema: "public");
        }
    }
}
