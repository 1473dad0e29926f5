/*
 * Declares an Entity Framework Core migration bound to DataEntitiesContext whose Up step is empty.
 */
using System.Linq.Expressions;
using System.Collections.Concurrent;

using Common;
using Common.Resources;
using Common.Extensions;

using DomainModel.Security;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
  [DbContext(typeof(DataEntitiesContext))]
  [Migration("20241119145400_Symbol-Builder")]
  public partial class SymbolBuilder : Migration
  {
      /// <summary>
      /// Adds no operations, so applying this migration changes no schema and only records its id
      /// as applied.
      /// </summary>
      protected override void Up(MigrationBuilder migrationBuilder)
      {
      }

    public SymbolBuilder()
    {
    }
  }
}
