/*
 * EF Core migration for DataEntitiesContext whose Up step makes no schema changes; the Migration
 * attribute's id sets its order among migrations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20220126134453_AlterDatabase7")]
    public partial class AlterDatabase7 : Migration
    {
        /// <summary>
        /// The empty body still lets the migration be applied and recorded in the migrations
        /// history without altering the database.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
