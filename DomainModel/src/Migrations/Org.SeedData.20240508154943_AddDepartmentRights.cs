/*
 * Entity Framework Core migration that adds an integer DepartmentRights column to
 * DepartmentStation and drops it again on rollback.
 */
#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(DomainModel.DataEntitiesContext))]
    [Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20240508154943_AddDepartmentRights")]
    public partial class AddDepartmentRights : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so rows already in the table need a value; defaultValue
            // 0 supplies it.
            migrationBuilder.AddColumn<int>(
                name: "DepartmentRights",
                table: "DepartmentStation",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any DepartmentRights values stored since Up ran.
            migrationBuilder.DropColumn(
                name: "DepartmentRights",
                table: "DepartmentStation");
        }
    }
}
