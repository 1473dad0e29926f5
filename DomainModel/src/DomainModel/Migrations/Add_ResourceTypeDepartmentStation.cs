using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable
namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20251104135624_Add_ResourceTypeDepartmentStation")]
    public partial class Add_ResourceTypeDepartmentStation : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
