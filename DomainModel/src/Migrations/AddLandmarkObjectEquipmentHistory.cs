/*
 * Defines a migration whose Up method issues no operations, so applying it leaves the schema
 * unchanged.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    public partial class AddLandmarkObjectEquipmentHistory : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
