using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DomainModel.DataEntitiesContext))]
    [Migration("20240105090438_AddIsSelectedForMissionEquipmentResource")]
    public partial class AddIsSelectedForMissionEquipmentResource : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
