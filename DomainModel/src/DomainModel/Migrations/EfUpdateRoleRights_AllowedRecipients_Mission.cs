/*
 * Migration that adds bit 64 to each Role's MessageTasksAllowedRecipientsRights where some right
 * is already set, and removes it on rollback.
 */
#nullable disable
#pragma warning disable CS1591

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
	[DbContext(typeof(DataEntitiesContext))]
	[Migration("20241104092209_EfUpdateRoleRights_AllowedRecipients_Mission")]
	public partial class EfUpdateRoleRights_AllowedRecipients_Mission : Migration
	{
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			// A value of 0 is left alone, so roles with no allowed recipients stay at none; for
			// example 3 becomes 67.
			migrationBuilder.Sql(@"UPDATE dbo.Role
SET MessageTasksAllowedRecipientsRights = MessageTasksAllowedRecipientsRights | 64
WHERE MessageTasksAllowedRecipientsRights != 0 and (MessageTasksAllowedRecipientsRights & 64) = 0;"
			);
		}

		protected override void Down(MigrationBuilder migrationBuilder)
		{
			// Clears bit 64, turning 67 back into 3; a role whose value is exactly 64 ends at 0.
			migrationBuilder.Sql(@"UPDATE dbo.Role
SET MessageTasksAllowedRecipientsRights = MessageTasksAllowedRecipientsRights & ~64
WHERE MessageTasksAllowedRecipientsRights != 0 and (MessageTasksAllowedRecipientsRights & 64) = 64;"
			);
		}
	}
}
