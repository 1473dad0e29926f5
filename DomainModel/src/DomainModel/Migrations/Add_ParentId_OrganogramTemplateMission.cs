using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations;

[DbContext(typeof(DataEntitiesContext))]
[Migration("20250602140019_Add_ParentId_OrganogramTemplateMission")]
public partial class Add_ParentId_OrganogramTemplateMission : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

    
}
