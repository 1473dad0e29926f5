/*
 * Defines an EF Core migration whose Up step performs no schema operations.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations;

public partial class MissionSync2 : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

    public MissionSync2()
    {
    }
}
