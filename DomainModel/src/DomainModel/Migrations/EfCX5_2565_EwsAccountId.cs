/*
 * An Entity Framework Core migration for DataEntitiesContext whose upgrade step changes no schema.
 */
namespace DomainModel.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;

    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250520091653_EfCX5_2565_EwsAccountId")]
    public partial class EfCX5_2565_EwsAccountId : Migration
    {
        /// <summary>
        /// Empty, so applying it only records this migration's id in the migrations history table.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        public EfCX5_2565_EwsAccountId()
        {
        }
    }
}
