using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250224122111_AddNameAndDescriptionForDamage")]
    public partial class AddNameAndDescriptionForDamage : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
