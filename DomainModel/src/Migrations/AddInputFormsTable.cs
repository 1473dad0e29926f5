using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20230904132804_AddInputFormsTable")]
    public partial class AddInputFormsTable : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
