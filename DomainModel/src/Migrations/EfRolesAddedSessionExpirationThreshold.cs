using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    public partial class EfRolesAddedSessionExpirationThreshold : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
