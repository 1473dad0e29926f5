/*
 * Entity Framework Core migration whose upgrade step makes no schema changes.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations;

public partial class EfCX5_2565_EwsTokenCache : Migration
{
    /// <summary>
    /// Empty body, so applying it only records the migration as applied.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

}
