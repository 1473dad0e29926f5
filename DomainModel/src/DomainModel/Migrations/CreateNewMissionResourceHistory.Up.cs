using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250401122634_CreateNewMissionResourceHistory")]
    public partial class CreateNewMissionResourceHistory : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
