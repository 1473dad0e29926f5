/*
 * EF Core migration that sets ExternalId to NULL on LandmarkObject rows marked deleted by a
 * non-null DeleteDate.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20231110152448_FixLandmarkObjectExternalIdForDeletedEntites")]
    public partial class FixLandmarkObjectExternalIdForDeletedEntites : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // With suppressTransaction false, this update runs inside the migration's transaction.
            // Down is empty, so rolling back leaves the cleared ExternalId values NULL.
            migrationBuilder.Sql(
                $"UPDATE [dbo].[LandmarkObject] SET ExternalId = NULL WHERE DeleteDate is not null",
                suppressTransaction: false
            );
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
