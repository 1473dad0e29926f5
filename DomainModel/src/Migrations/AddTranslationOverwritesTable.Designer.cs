using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Migrations;

#nullable disable

namespace Migrations
{
    public partial class AddTranslationOverwritesTable : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
