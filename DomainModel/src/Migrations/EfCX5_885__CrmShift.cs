#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Migrations {
  using Microsoft.EntityFrameworkCore.Infrastructure;
  using Microsoft.EntityFrameworkCore.Migrations;

  [DbContext(typeof(DomainModel.DataEntitiesContext))]
  [Migration("20240930114946_EfCX5_885__CrmShift")]
  public partial class EfCX5_885__CrmShift : Migration
  {
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }
  }
}
