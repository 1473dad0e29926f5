using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage;

#nullable disable

namespace Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20240410091243_RabbitMQVhost")]
    public partial class RabbitMQVhost : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "Port",
                table: "SynchronizationConfiguration",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "VirtualHost",
                table: "SynchronizationConfiguration",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "Port",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "VirtualHost",
                table: "SynchronizationConfiguration");
        }
    }
}
