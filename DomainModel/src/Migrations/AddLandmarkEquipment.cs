/*
 * Defines an Entity Framework Core migration whose Up step records no operations, so applying it
 * leaves the database schema as it was.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;

namespace Migrations
{
    public partial class AddLandmarkEquipment : Migration
    {
        /// <summary>
        /// EF Core calls Up with a MigrationBuilder when applying the migration, and because
        /// nothing is added to the builder, no SQL runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
