using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    public partial class AddCountyForMission : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
