/*
 * Schema migration that, on upgrade, sets one bit in the Functions column of every Role row with
 * raw SQL, and clears it on downgrade.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260326131451_SetDepartmentFilterValueForAllRoles")]
    public partial class SetDepartmentFilterValueForAllRoles : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // With no WHERE clause every role gets bit 24 (2^24). OR keeps other bits, so 5
            // becomes 16777221, and rerunning changes nothing.
            migrationBuilder.Sql(@"
            UPDATE [Role]
            SET Functions = Functions | 16777216
    ");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // AND with the complement clears just that bit on every row, including roles that
            // already had it before Up ran.
            migrationBuilder.Sql(@"
            UPDATE [Role]
            SET Functions = Functions & ~16777216
    ");
        }
    }
}
