/*
 * Entity Framework Core migration tied to DataEntitiesContext, with warning 1591 (missing XML doc
 * comments) suppressed around it.
 */
#pragma warning disable 1591

namespace DomainModel.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::DomainModel.DataEntitiesContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20250818074022_AddMANVTitle")]
    public partial class AddMANVTitle : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// No operations are added to the builder, so applying this migration only records its
        /// identifier in the migrations history table.
        /// </summary>
        protected override void Up(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
        }

        public AddMANVTitle()
        {
        }
    }
}

#pragma warning restore 1591
