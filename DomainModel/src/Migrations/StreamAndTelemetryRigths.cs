/*
 * Applies an Entity Framework Core migration that edits bit-flag values in the Role table's seven
 * ResourceManagement rights columns through raw SQL. Up adds the 16 and 32 bits to columns that
 * already have bit 1 set, and Down clears those two bits. No schema changes are made, only data
 * updates.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;

#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20240920144744_StreamAndTelemetryRigths")]
    public partial class StreamAndTelemetryRigths : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each column is tested on its own, so a role can gain the bits in one column and not
            // another. Matching values get 48 added, which is 16 plus 32; for example, 1 becomes
            // 49 and 3 becomes 51. Values with bit 1 clear, such as 0 or 2, stay unchanged.
            migrationBuilder.Sql(@"UPDATE [Role]
            SET 
                [ResourceManagementFireRights] = CASE WHEN ([ResourceManagementFireRights] & 1) = 1 THEN [ResourceManagementFireRights] + 48  ELSE [ResourceManagementFireRights] END,
                [ResourceManagementUsarRights] = CASE WHEN ([ResourceManagementUsarRights] & 1) = 1 THEN [ResourceManagementUsarRights] + 48 ELSE [ResourceManagementUsarRights] END,
                [ResourceManagementEmsRights] = CASE WHEN ([ResourceManagementEmsRights] & 1) = 1 THEN [ResourceManagementEmsRights] + 48 ELSE [ResourceManagementEmsRights] END,
                [ResourceManagementPoliceRights] = CASE WHEN ([ResourceManagementPoliceRights] & 1) = 1 THEN [ResourceManagementPoliceRights] + 48 ELSE [ResourceManagementPoliceRights] END,
                [ResourceManagementArmyRights] = CASE WHEN ([ResourceManagementArmyRights] & 1) = 1 THEN [ResourceManagementArmyRights] + 48 ELSE [ResourceManagementArmyRights] END,
                [ResourceManagementOtherRights] = CASE WHEN ([ResourceManagementOtherRights] & 1) = 1 THEN [ResourceManagementOtherRights] + 48 ELSE [ResourceManagementOtherRights] END,
                [ResourceManagementAllRights] = CASE WHEN ([ResourceManagementAllRights] & 1) = 1 THEN [ResourceManagementAllRights] + 48 ELSE [ResourceManagementAllRights] END;");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Masking with ~48 clears bits 16 and 32 in every row, not only rows that Up changed.
            // For example, 49 becomes 1, and 50 becomes 2.
            migrationBuilder.Sql(@"UPDATE [Role]
              SET 
                [ResourceManagementFireRights] = [ResourceManagementFireRights] & ~48,
                [ResourceManagementUsarRights] = [ResourceManagementUsarRights] & ~48,
                [ResourceManagementEmsRights] = [ResourceManagementEmsRights] & ~48,
                [ResourceManagementPoliceRights] = [ResourceManagementPoliceRights] & ~48,
                [ResourceManagementArmyRights] = [ResourceManagementArmyRights] & ~48,
                [ResourceManagementOtherRights] = [ResourceManagementOtherRights] & ~48,
                [ResourceManagementAllRights] = [ResourceManagementAllRights] & ~48;");
        }
    }
}
