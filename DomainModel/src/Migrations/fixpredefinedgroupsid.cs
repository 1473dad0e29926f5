/*
 * Splits each map predefined layer that belongs to several groups into one layer row per group, so
 * that every layer ends up with a single GroupId. The steps run in order and share two temporary
 * tables. #CTE lists each group-layer link, numbered per layer. The UPDATE gives each layer its
 * first group. The INSERT copies the layer for every other group and records the new ids in
 * #IdMapping. The link rows are then pointed at those copies. Down makes no changes.
 */
using System;
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241013152152_fix-predefined-groups-id")]
    public partial class fixpredefinedgroupsid : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // OldId is a temporary nullable column on each copied row that holds the id of the
            // layer it was copied from. The OUTPUT clause needs it to pair each new id with its
            // source. It is dropped again at the end.
            migrationBuilder.AddColumn<Guid>(
                name: "OldId",
                table: "MapPredefinedLayer",
                type: "uniqueidentifier",
                nullable: true);

            // Each row is one link from MapPredefinedLayerGroupLayer with its group's name. RowNum
            // restarts at 1 for every layer and follows the link's DateCreated. For example, layer
            // L linked to group A first and group B later gets RowNum 1 for A and 2 for B.
            migrationBuilder.Sql(@"SELECT MapPredefinedLayerId, MapPredefinedLayerGroupId,
                   (select name from MapPredefinedLayerGroup where id =MapPredefinedLayerGroupId) as GroupName,
                   ROW_NUMBER() OVER (PARTITION BY [MapPredefinedLayerId] ORDER BY [DateCreated]) AS RowNum
                   into #CTE  FROM [MapPredefinedLayerGroupLayer]");

            // Each row will hold the new layer id, the layer it was copied from and the group it
            // was copied for. These are filled by the OUTPUT of the INSERT below.
            migrationBuilder.Sql(@"CREATE TABLE #IdMapping 
                    ([NewId] UNIQUEIDENTIFIER,
                    [OldId] UNIQUEIDENTIFIER,
                    GroupId UNIQUEIDENTIFIER);");


            // Assign each layer to its first group
            migrationBuilder.Sql(@"UPDATE [MapPredefinedLayer] 
                            SET GroupId = temp.MapPredefinedLayerGroupId  
                            FROM [MapPredefinedLayer] l  
                            INNER JOIN #CTE temp ON l.Id = temp.MapPredefinedLayerId 
                            where temp.RowNum=1");


            // Only links with RowNum above 1 are copied. In the example, L keeps GroupId A, and a
            // copy named "L_B" gets a fresh NEWID, current timestamps, GroupId B and OldId L. The
            // OUTPUT clause writes (new id, L, B) into #IdMapping for the link update that
            // follows.
            migrationBuilder.Sql(@"insert into MapPredefinedLayer(
                            id,
                               [DateCreated],
                               [DateModified],
                               [SiteId],
                               [Name],
                               [Url],
                               [FileName],
                               [LayerType],
                               [LoadAutomaticallyOnMap],
                               [DateInsertedInDatabase],
                               [DateUpdatedInDatabase],
                               [ArcGISOnlineLayerType],
                               [LayerProcessingStatus],
                               [OfflineMapsServerFileName],
                               [PortalItemId],
                               [Visible],
                               [VisibleSublayers],
                               [HydrantsLayerType],
                               [LayerFromUrlType],
                               [IsCockpitLayer],
                               [GroupId],
                               OldId)
                               OUTPUT INSERTED.id, INSERTED.OldId, INSERTED.[GroupId] INTO #IdMapping ([NewId],[OldId], [GroupId]) 
                               select NEWID(),
                               SYSDATETIME(),
                               SYSDATETIME(),
                               MapPredefinedLayer.[SiteId],
                               MapPredefinedLayer.[Name]+'_'+#CTE.GroupName,
                               MapPredefinedLayer.[Url] ,
                               MapPredefinedLayer.[FileName],
                               MapPredefinedLayer.[LayerType],
                               MapPredefinedLayer.[LoadAutomaticallyOnMap],
                               SYSDATETIME(),
                               SYSDATETIME(),
                               MapPredefinedLayer.[ArcGISOnlineLayerType],
                               MapPredefinedLayer.[LayerProcessingStatus],
                               MapPredefinedLayer.[OfflineMapsServerFileName],
                               MapPredefinedLayer.[PortalItemId],
                               MapPredefinedLayer.[Visible],
                               MapPredefinedLayer.[VisibleSublayers],
                               MapPredefinedLayer.[HydrantsLayerType],
                               MapPredefinedLayer.[LayerFromUrlType],
                               MapPredefinedLayer.[IsCockpitLayer],
                               #CTE.MapPredefinedLayerGroupId,
                               #CTE.MapPredefinedLayerId
                               from #CTE join MapPredefinedLayer as MapPredefinedLayer  on #CTE.MapPredefinedLayerId = MapPredefinedLayer.id inner join MapPredefinedLayerGroup on MapPredefinedLayerGroup.id=#CTE.MapPredefinedLayerGroupId
                               where RowNum>1 -- To get layers that are exist in more than one group");


            // Sync the records in the Group Layers tables 
            migrationBuilder.Sql(@"UPDATE l
                SET l.MapPredefinedLayerId = i.NEWID
                FROM MapPredefinedLayerGroupLayer l
                JOIN #IdMapping i 
                 ON i.OldId = l.MapPredefinedLayerId
                AND i.GroupId = l.MapPredefinedLayerGroupId;");

            // Runs only after the link update has read #CTE's results through #IdMapping.
            migrationBuilder.Sql(@"DROP TABLE #CTE;");
            
            // #IdMapping is no longer needed once the links point at the copies.
            migrationBuilder.Sql(@"DROP TABLE #IdMapping;");

            // OldId is removed only after #IdMapping has been filled from it and used, so the
            // schema ends as it was before this migration.
            migrationBuilder.DropColumn(
                name: "OldId",
                table: "MapPredefinedLayer");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
