/*
 * Up creates the LandmarkObjectContactIncidentPerson table, a link table whose rows pair one
 * LandmarkObjectContact with one LandmarkObjectPreventiveFP and may also point to a Site.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations;

/// <inheritdoc />
public partial class AlterDatabase4 : Migration
{
	/// <inheritdoc />
	protected override void Up(MigrationBuilder migrationBuilder)
	{
		migrationBuilder.CreateTable(
			name: "LandmarkObjectContactIncidentPerson",
			columns: table => new
			{
				LandmarkObjectContactId = table.Column<int>(type: "int", nullable: false),
				LandmarkObjectPreventiveFPId = table.Column<int>(type: "int", nullable: false),
				SiteId = table.Column<int>(type: "int", nullable: true)
			},
			constraints: table =>
			{
				// The composite key allows each contact and preventive FP pair only once, so
				// inserting a duplicate pair fails.
				table.PrimaryKey("PK_LandmarkObjectContactIncidentPerson", x => new { x.LandmarkObjectContactId, x.LandmarkObjectPreventiveFPId });
				// Restrict makes the database refuse to delete a contact while link rows still
				// reference it; the other two keys behave the same way.
				table.ForeignKey(
					name: "FK_LandmarkObjectContactIncidentPerson_LandmarkObjectContact_LandmarkObjectContactId",
					column: x => x.LandmarkObjectContactId,
					principalTable: "LandmarkObjectContact",
					principalColumn: "Id",
					onDelete: ReferentialAction.Restrict);
				table.ForeignKey(
					name: "FK_LandmarkObjectContactIncidentPerson_LandmarkObjectPreventiveFP_LandmarkObjectPreventiveFPId",
					column: x => x.LandmarkObjectPreventiveFPId,
					principalTable: "LandmarkObjectPreventiveFP",
					principalColumn: "Id",
					onDelete: ReferentialAction.Restrict);
				// SiteId is nullable, so a row may have no site, and this key is checked only when
				// a value is set.
				table.ForeignKey(
					name: "FK_LandmarkObjectContactIncidentPerson_Site_SiteId",
					column: x => x.SiteId,
					principalTable: "Site",
					principalColumn: "Id",
					onDelete: ReferentialAction.Restrict);
			});
	}
}
