using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace DomainModel.PostgresMigrations.Migrations
{
    public partial class AddStationCockpitShareToken : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Reverses this migration's Up step, so rolling back past it removes the share token table
        /// and every token stored in it.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The schema is given explicitly and must match the schema the table was created in.
            migrationBuilder.DropTable(name: "StationCockpitShareTokens", schema: "public");
        }
    }
}
