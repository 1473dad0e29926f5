using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class Added_DaltarixLayerSettings : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
