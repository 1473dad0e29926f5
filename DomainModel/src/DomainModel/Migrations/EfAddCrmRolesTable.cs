using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace DomainModel.Migrations;

/// <inheritdoc />
public partial class EfAddCrmRolesTable: Migration {
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

    /// <inheritdoc />
    public EfAddCrmRolesTable() { }

}
