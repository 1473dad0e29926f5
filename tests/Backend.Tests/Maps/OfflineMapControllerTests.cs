using System.Text;
using Backend.Tests.RestApi;
using Common.Enums;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.OfflineMapsServer.Contracts.Responses;
using MiviZo.OfflineMapsServer.Controllers;
using MiviZo.OfflineMapsServer.Enums;
using MiviZo.OfflineMapsServer.Interfaces.Services;
using MiviZo.OfflineMapsServer.Interfaces.Services.Processors;

namespace Backend.Tests.Maps;

/// <summary>
/// The offline maps server of the program's container: a new site's maps folder gets the shipped blank map and
/// whiteboard, and a tile package put beside them is processed by the map files job and served.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class OfflineMapControllerTests(RestApiHostFixture host)
{
    [Fact]
    public async Task New_site_lists_a_tile_package_put_into_its_maps_folder_and_serves_its_tile()
    {
        using var scope = host.NewRequest();
        var siteCode = "S" + Guid.NewGuid().ToString("N")[..6];
        var mapsFolder = scope.ServiceProvider.GetRequiredService<IOfflineMapsServerPathsService>().GetPathsForSite(siteCode).MapsBasePath;
        var tile = Encoding.ASCII.GetBytes("harbour-tile");
        var map = Path.GetFileName(OfflineMapsProcessingTests.WriteTilePackage(mapsFolder, wkid: 102100, tile, row: 1, column: 2));

        await scope.ServiceProvider.GetRequiredService<IOfflineMapsServerFilesProcessorService<OfflineMapFormatEnum>>().ExecuteProcessingAsync();
        var controller = ActivatorUtilities.CreateInstance<OfflineMapController>(scope.ServiceProvider);

        var filesInfo = (OfflineMapsServerFilesInfoContract)Assert.IsType<OkObjectResult>(await controller.GetMapFilesInfo(siteCode, filterFiles: true)).Value;
        Assert.Equal([map, "Whiteboard.tpk"], filesInfo.FilesList.Select(f => f.FileNameWithExtension).Order());
        Assert.All(filesInfo.FilesList, f => Assert.Equal(OfflineMapsServerFileStatusEnum.Processed, f.Status));
        var blankMap = (OfflineMapsServerFileInfoContract)Assert.IsType<OkObjectResult>(await controller.GetMapFileInfo(siteCode, "BlankMap.vtpk")).Value;
        Assert.Equal(OfflineMapsServerFileStatusEnum.Processed, blankMap.Status);

        var served = Assert.IsType<FileContentResult>(await controller.GetMapTile(siteCode, map, level: 0, col: 2, row: 1));
        Assert.Equal(tile, served.FileContents);
    }
}
