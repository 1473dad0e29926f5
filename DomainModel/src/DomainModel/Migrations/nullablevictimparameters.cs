#nullable disable

using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace DomainModel.Migrations
{
    public partial class nullablevictimparameters : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
