using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations;

/// <inheritdoc />
[DbContext( typeof(DataEntitiesContext) )]

[Migration( "20250211094942_Create_Table_MapStreamLayerFeatures" )]
public partial class Create_Table_MapStreamLayerFeatures : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

}
