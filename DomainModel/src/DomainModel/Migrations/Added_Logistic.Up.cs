using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250828114300_Added_Logistic")]
    public partial class Added_Logistic : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
