using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;

#nullable disable

namespace Migrations
{

    public partial class AddFilterEntity : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        
    }
}
