using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using DomainModel;

#nullable disable

namespace Migrations
{
    public partial class EfAddRights_MessageTasksAllowedRecipients : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
