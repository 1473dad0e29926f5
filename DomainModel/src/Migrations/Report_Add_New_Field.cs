using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;


namespace Migrations;

[DbContext(typeof(DataEntitiesContext))]
[Migration("20230921113104_Report_Add_New_Field")]
public partial class Report_Add_New_Field:Migration {
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }


}
