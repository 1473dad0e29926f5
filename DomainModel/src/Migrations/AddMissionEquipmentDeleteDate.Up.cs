using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20231211162525_AddMissionEquipmentDeleteDate")]
    public partial class AddMissionEquipmentDeleteDate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
