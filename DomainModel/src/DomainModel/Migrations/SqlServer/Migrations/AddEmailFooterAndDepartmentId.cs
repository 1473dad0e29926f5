using DomainModel.Migrations.SqlServer.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace DomainModel.Migrations.SqlServer.Migrations;

[DbContext(typeof(DataEntitiesContext))]
[Migration("20260723130507_AddEmailFooterAndDepartmentId")]
public partial class AddEmailFooterAndDepartmentId : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

}
