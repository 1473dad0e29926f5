using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    public partial class MissionPriority : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        public MissionPriority()
        {
        }
    }
}
