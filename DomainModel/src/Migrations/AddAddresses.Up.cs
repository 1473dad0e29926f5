namespace Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DomainModel.DataEntitiesContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20241015073046_AddAddresses")]
    public partial class AddAddresses : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
        }
    }
}
