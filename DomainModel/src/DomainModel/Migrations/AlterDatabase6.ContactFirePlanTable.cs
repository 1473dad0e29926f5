/*
 * Entity Framework Core migration whose Up step creates a join table linking LandmarkObjectContact
 * rows to LandmarkObjectPreventiveFP rows, with an optional Site reference on each link.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations;
/// <inheritdoc />
[DbContext(typeof(DataEntitiesContext))]
[Migration("20220112113636_AlterDatabase6")]
public partial class AlterDatabase6 : Migration
{
    /// <inheritdoc />
    protected override void Up(
        MigrationBuilder migrationBuilder)
    {
        

        // Both link columns are required ints and SiteId is nullable; there is no identity column,
        // so a row is identified only by its contact and plan ids.
        migrationBuilder.CreateTable(
            name:"LandmarkObjectPreventiveFPLandmarkObjectContact",
            columns: table => 
        new
                {
                    LandmarkObjectContactId = table.Column<int>(type: "int", nullable: false),
                    LandmarkObjectPreventiveFPId = table.Column<int>(type: "int", nullable: false),
                    SiteId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows each contact to be linked to a given plan once;
                    // inserting the same id pair again fails.
                    table.PrimaryKey("PK_LandmarkObjectContactPersonFirePlan",
                     x =>new
                     {x.LandmarkObjectContactId,
                     x.LandmarkObjectPreventiveFPId

                     });

                    // Restrict blocks deleting a contact while any link row still references it,
                    // so links must be removed first.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactPersonFirePlan_LandmarkObjectContact_LandmarkObjectContactId",
                        column: x => x.LandmarkObjectContactId,
                        principalTable: "LandmarkObjectContact",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);

                    // The same Restrict rule protects plans that still have linked contacts.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactPersonFirePlan_LandmarkObjectPreventiveFP_LandmarkObjectPreventiveFPId",
                        column: x => x.LandmarkObjectPreventiveFPId,
                        principalTable: "LandmarkObjectPreventiveFP",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);

                    // A null SiteId is allowed; a non-null value must match an existing Site.Id,
                    // and that site cannot be deleted while referenced.
                    table.ForeignKey(
                        name: "FK_LandmarkObjectContactPersonFirePlan_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });
    }
}
