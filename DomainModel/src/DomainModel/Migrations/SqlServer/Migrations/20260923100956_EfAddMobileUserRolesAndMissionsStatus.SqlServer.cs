/*
 * Declares an Entity Framework Core migration for DataEntitiesContext, whose timestamped id fixes
 * its place in the order migrations are applied.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260923100956_EfAddMobileUserRolesAndMissionsStatus")]
    public partial class EfAddMobileUserRolesAndMissionsStatus : Migration
    {
        /// <summary>
        /// The body is empty, so applying this migration changes no schema and only records its id
        /// in the migrations history.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
