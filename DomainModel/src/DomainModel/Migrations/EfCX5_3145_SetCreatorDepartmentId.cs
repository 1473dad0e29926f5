/*
 * Fills in a missing creator department on maps from the main department station of each map's
 * mission, using raw SQL. Down is empty, so rolling back leaves the filled values in place.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(DataEntitiesContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20250731144540_20250731144540_EfCX5_3145_SetCreatorDepartmentId")]
    public partial class EfCX5_3145_SetCreatorDepartmentId : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only rows whose CreatorDepartmentId is null are touched. Because of the left join, a
            // map with no matching mission is still updated, but its value stays null.
            migrationBuilder.Sql
                (
                    """
                        UPDATE
                        Map Set CreatorDepartmentId = mis.MainDepartmentStationId
                        FROM
                        Map map
                        left join Mission mis on mis.Id = map.MissionId
                        where map.CreatorDepartmentId is null;
                    """
                );
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
