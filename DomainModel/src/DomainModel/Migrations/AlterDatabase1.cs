/*
 * Declares an Entity Framework Core migration class whose rollback step makes no schema changes.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class AlterDatabase1 : Migration
    {
      /// <summary>
      /// The body is empty, so reverting this migration leaves the database schema as it is.
      /// </summary>
      protected override void Down(MigrationBuilder migrationBuilder)
      {
      }
    }
}
