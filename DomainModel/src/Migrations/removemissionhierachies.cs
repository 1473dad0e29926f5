#pragma warning disable CS8625

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations;

/// <inheritdoc />
[DbContext(typeof(DomainModel.DataEntitiesContext))]
[Migration("20230906092712_remove-mission-hierachies")]
public partial class removemissionhierachies : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

}
