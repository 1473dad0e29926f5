/*
 * EF Core schema migration that adds a non-nullable boolean column to the User table and, on
 * rollback, drops it again; the attributes bind it to DataEntitiesContext and give the migration
 * id that orders it among the others.
 */
#nullable disable

namespace DomainModel.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DomainModel.DataEntitiesContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20220427135114_AlterDatabase12")]
    public partial class AlterDatabase12 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The default of false lets existing User rows satisfy the NOT NULL constraint when
            // the column is added.
            migrationBuilder.AddColumn<bool>(
                name: "IsAccountDeactivatedAutomatically",
                table: "User",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Dropping the column loses any stored flag values, so re-applying Up resets every row
            // to false.
            migrationBuilder.DropColumn(
                name: "IsAccountDeactivatedAutomatically",
                table: "User");
        }
    }
}
