using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250620140713_EfUserMailUnique")]
    public partial class EfUserMailUnique : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
