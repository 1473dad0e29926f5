using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable
namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250521084646_add-missionResourceDevice")]
    public partial class addmissionResourceDevice(): Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }
    }
}
