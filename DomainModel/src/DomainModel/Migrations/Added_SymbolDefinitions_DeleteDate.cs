namespace DomainModel.Migrations
{
  using Microsoft.EntityFrameworkCore.Infrastructure;
  using Microsoft.EntityFrameworkCore.Metadata;
  using Microsoft.EntityFrameworkCore.Migrations;
  using Microsoft.EntityFrameworkCore.SqlServer.Metadata.Internal;

  [DbContext(typeof(DataEntitiesContext))]
  [Migration("20251103132505_Added_SymbolDefinitions_DeleteDate")]
  public partial class Added_SymbolDefinitions_DeleteDate : Migration
  {
      protected override void Up(MigrationBuilder migrationBuilder)
      {
      }

  }
}
