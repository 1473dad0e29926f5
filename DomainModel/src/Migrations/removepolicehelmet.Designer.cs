#region

using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#endregion

namespace Migrations;

/// <inheritdoc />
[DbContext(typeof(DataEntitiesContext))]
[Migration("20240510152301_remove-police-helmet")]
public partial class removepolicehelmet : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        var symId = Common.Consts.SymbolsIds.PoliceSymbolTemplateId;

        migrationBuilder.Sql($@"
                UPDATE Resource
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE DamageMarkerHistory
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE ResourceType
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE LandmarkObjectType
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE MissionResource
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE OrganogramAreaMarkerHistory
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE OrganogramArea
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE Damage
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE ResourceHistory
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE MissionResourceHistory
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE LandmarkObject
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE MissionResourceMarkerHistory
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE OrganogramAreaPredefinedData
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE Personnel
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE OrganogramAreaHistory
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE Resource
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.Sql($@"
                UPDATE ResourceGroupTemplate
                SET SymbolId = NULL
                WHERE SymbolId = '{symId}'
            ");

        migrationBuilder.DeleteData(
            "Symbol",
            "SymbolName",
            "Police Symbol Template", null);
    }
}
