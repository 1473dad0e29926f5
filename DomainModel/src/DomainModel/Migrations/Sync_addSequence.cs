#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace DomainModel.Migrations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
#nullable disable

[DbContext(typeof(DataEntitiesContext))]
[Migration("20250924155419_Sync_addSequence")]
public partial class Sync_addSequence : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

}
