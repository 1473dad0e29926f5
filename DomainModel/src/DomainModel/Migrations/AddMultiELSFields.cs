/*
 * Schema migration for Entity Framework Core that adds five nullable columns across the
 * ResourceGroupTemplate, Resource and Mission tables in Up, and drops those same columns in Down.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace DomainModel.Migrations
{
	[DbContext(typeof(DataEntitiesContext))]
	[MigrationAttribute("20251205161905_AddMultiELSFields")]
	public partial class AddMultiELSFields : Migration
	{
		/// <summary>
		/// Every added column is nullable, so existing rows are left with null instead of needing a
		/// default value.
		/// </summary>
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.AddColumn<Guid>(name: "MultiMissionDepartmentId", table: "ResourceGroupTemplate", type: "uniqueidentifier", nullable: true);
			migrationBuilder.AddColumn<Guid>(name: "MultiMissionDepartmentId", table: "Resource", type: "uniqueidentifier", nullable: true);
			// Mission gets two nullable int columns and one unbounded nvarchar column.
			migrationBuilder.AddColumn<int>(name: "AgentType", table: "Mission", type: "int", nullable: true);
			migrationBuilder.AddColumn<string>(name: "ConnectIdentifier", table: "Mission", type: "nvarchar(max)", nullable: true);
			migrationBuilder.AddColumn<int>(name: "ElsMissionType", table: "Mission", type: "int", nullable: true);
		}

		/// <summary>
		/// Rolling back drops all five columns, permanently discarding any values written to them
		/// since Up ran.
		/// </summary>
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			migrationBuilder.DropColumn(name: "MultiMissionDepartmentId", table: "ResourceGroupTemplate");
			migrationBuilder.DropColumn(name: "MultiMissionDepartmentId", table: "Resource");
			migrationBuilder.DropColumn(name: "AgentType", table: "Mission");
			migrationBuilder.DropColumn(name: "ConnectIdentifier", table: "Mission");
			migrationBuilder.DropColumn(name: "ElsMissionType", table: "Mission");
		}
	}
}
