/*
 * Entity Framework Core migration whose Up adds a non-nullable bit column IsCockpitLayer to
 * MapPredefinedLayer and whose Down drops it again.
 */
namespace Migrations
{
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using DomainModel;

    [DbContext( typeof( DomainModel.DataEntitiesContext ) )]
    [Migration( "20231024225420_add-predefined-layers-cockpit-flag" )]
    public partial class addpredefinedlayerscockpitflag : Migration
    {
        protected override void Up( MigrationBuilder migrationBuilder )
        {
            // The default of false fills the column for existing rows, which a non-nullable column
            // needs.
            migrationBuilder.AddColumn<bool>(
                name: "IsCockpitLayer",
                table: "MapPredefinedLayer",
                type: "bit",
                nullable: false,
                defaultValue: false );
        }

        protected override void Down( MigrationBuilder migrationBuilder )
        {
            // Dropping the column loses any flag values set since Up ran.
            migrationBuilder.DropColumn(
                name: "IsCockpitLayer",
                table: "MapPredefinedLayer" );
        }
    }
}
