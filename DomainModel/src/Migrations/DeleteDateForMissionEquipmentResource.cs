#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations;

/// <inheritdoc />
public partial class DeleteDateForMissionEquipmentResource : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

}
