using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
  public partial class Added_ResourcesFmsColors : Migration
  {
      protected override void Up(MigrationBuilder migrationBuilder)
      {
      }

    #region Constructors
    /// <summary>
    /// EF Core instantiates migrations by reflection through this parameterless constructor.
    /// </summary>
    public Added_ResourcesFmsColors()
    {
    }
    #endregion
  }
}
