/*
 * EF Core data migration: Up runs two raw SQL updates, retagging missions with category 2 as
 * Design and UnSched, then marking COGO_POINT resource types deleted. The enum values are cast to
 * int inside the SQL text. Down is empty, so rolling back leaves both changes in place.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using ServiceType = DomainModel.Entities.ServiceType;
using MissionType = DomainModel.Entities.MissionType;
using MissionCategory = DomainModel.Entities.MissionCategory;

namespace DomainModel.Migrations;

/// <inheritdoc />
[DbContext(typeof(DataEntitiesContext))]
[Migration("20230111140753_AlterDatabase30")]
public partial class AlterDatabase30 : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
            //SurveyStudy → Design
            migrationBuilder.Sql(
                $"UPDATE Mission SET MissionType = {(int)MissionType.Design}, MissionCategory = {(int)MissionCategory.UnSched} WHERE MissionCategory = 2"
            );

            // Soft delete: rows stay in place with DeleteDate set to the database server's current
            // UTC time, overwriting any DeleteDate they already had.
            migrationBuilder.Sql(
                $"UPDATE ResourceType SET DeleteDate = GETUTCDATE() WHERE ServiceType = {(int)ServiceType.COGO_POINT}"
            );
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {

    }
}
