using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class addinvalidloginattempscounter : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
