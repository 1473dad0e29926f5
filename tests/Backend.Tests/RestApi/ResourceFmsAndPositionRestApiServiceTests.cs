using Common.Enums.EntityEnums;
using Contracts.Mission.Resources;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Enums;
using Framework.DataAccess.DataContext;
using Interfaces.Resources;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.Interfaces;
using static Common.Consts;

namespace Backend.Tests.RestApi;

[Collection(RestApiHostCollection.Name)]
public class ResourceFmsAndPositionRestApiServiceTests(RestApiHostFixture host)
{
    /// <summary>
    /// A resource of the administrator's site, stored through the site's own data context.
    /// </summary>
    private static async Task<Guid> StoreResource(IServiceScope scope, string radioCall)
    {
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var resource = new Resource { Id = Guid.NewGuid(), Name = "Engine " + radioCall, RadioCall = radioCall, ExternalId = "RES-" + Guid.NewGuid().ToString("N"), IsActive = true };
        context.Resources.Add(resource);
        await context.SaveChangesAsync();
        return resource.Id;
    }

    [Fact]
    public async Task Fms_status_for_an_unknown_resource_is_refused()
    {
        using var scope = await host.NewSignedInRequest();

        var result = await scope.ServiceProvider.GetRequiredService<IResourceFMSRestApiService>()
            .AddByResourceExternalId(new ResourceFMSRestApiContract { FMSStatus = FMSResourceStatusEnum.Status2 }, "no-such-resource");

        Assert.False(result.Success);
    }

    [Fact]
    public async Task Fms_status_posted_for_a_resource_of_a_mission_is_stored_on_the_resource_and_its_mission_resource()
    {
        using var scope = await host.NewSignedInRequest();
        var id = await StoreResource(scope, "Florian FMS");
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        var missionResource = new MissionResource { Id = Guid.NewGuid(), Mission = mission, ResourceId = id, Name = "Engine Florian FMS", ResourceMissionStatusEnum = ResourceMissionStatusEnum.Staging };
        context.AddRange(mission, missionResource);
        await context.SaveChangesAsync();
        var service = scope.ServiceProvider.GetRequiredService<IResourceFMSRestApiService>();
        var sent = new DateTime(2026, 5, 1, 10, 0, 0, DateTimeKind.Utc);

        var result = await service.AddByResourceId(new ResourceFMSRestApiContract { FMSStatus = FMSResourceStatusEnum.Status3, ExternalTimestamp = sent }, id);

        Assert.True(result.Success, result.Message);
        Assert.Equal(FMSResourceStatusEnum.Status3, (await service.GetByResourceId(id)).FMSStatus);
        var stored = await context.Set<MissionResource>().AsNoTracking().SingleAsync(mr => mr.Id == missionResource.Id);
        Assert.Equal(sent, stored.FMSStatusMarch);
    }

    [Fact]
    public async Task Posted_position_is_stored_for_the_resource()
    {
        using var scope = await host.NewSignedInRequest();
        var id = await StoreResource(scope, "Florian GPS");
        var service = scope.ServiceProvider.GetRequiredService<IResourceDevicePositionRestApiService>();

        var result = await service.AddByResourceId(new ResourceDevicePositionRestApiContract { MapLatitude = 48.137m, MapLongitude = 11.575m }, id);

        Assert.True(result.Success, result.Message);
        var position = await service.GetByResourceId(id);
        Assert.Equal(48.137m, position.MapLatitude);
        Assert.Equal(11.575m, position.MapLongitude);
    }

    [Fact]
    public async Task Position_posted_by_telemetry_id_is_stored_for_the_resource_that_carries_it()
    {
        using var scope = await host.NewSignedInRequest();
        var id = await StoreResource(scope, "Florian Tracker");
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var telemetryId = "TRK-" + Guid.NewGuid().ToString("N");
        (await context.Resources.SingleAsync(r => r.Id == id)).TelemetryId = telemetryId;
        await context.SaveChangesAsync();
        var service = scope.ServiceProvider.GetRequiredService<IResourceDevicePositionRestApiService>();

        var result = await service.AddOrUpdateResourceByTelemetryId(new ResourceDevicePositionRestApiContract { MapLatitude = 53.551m, MapLongitude = 9.993m }, telemetryId);

        Assert.True(result.Success, result.Message);
        Assert.Equal(53.551m, (await service.GetByResourceId(id)).MapLatitude);
    }

    [Fact]
    public async Task Report_by_telemetry_id_alone_stores_the_first_position_of_a_resource_outside_any_mission()
    {
        using var scope = await host.NewSignedInRequest();
        var id = await StoreResource(scope, "Florian Beacon");
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var telemetryId = "TRK-" + Guid.NewGuid().ToString("N");
        (await context.Resources.SingleAsync(r => r.Id == id)).TelemetryId = telemetryId;
        await context.SaveChangesAsync();

        var result = await scope.ServiceProvider.GetRequiredService<IResourceGPSPositionSubservice>()
            .ChangeGPSPosition(new ChangeGPSPositionContract { TelemetryId = telemetryId, Latitude = 50.94, Longitude = 6.96 }, ResourceDataSourceEnum.Telemetry);

        Assert.Equal(ResourceUpdateResultEnum.Saved, result);
        Assert.Equal(50.94m, (await scope.ServiceProvider.GetRequiredService<IResourceDevicePositionRestApiService>().GetByResourceId(id)).MapLatitude);
    }

    [Fact]
    public async Task Report_by_telemetry_id_set_only_on_the_resource_moves_its_mission_resource()
    {
        using var scope = await host.NewSignedInRequest();
        var id = await StoreResource(scope, "Florian Mission Beacon");
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var telemetryId = "TRK-" + Guid.NewGuid().ToString("N");
        (await context.Resources.SingleAsync(r => r.Id == id)).TelemetryId = telemetryId;
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        var missionResource = new MissionResource { Id = Guid.NewGuid(), Mission = mission, ResourceId = id, Name = "Engine Florian Mission Beacon", ResourceMissionStatusEnum = ResourceMissionStatusEnum.Staging };
        context.AddRange(mission, missionResource);
        await context.SaveChangesAsync();

        await scope.ServiceProvider.GetRequiredService<IResourceGPSPositionSubservice>()
            .ChangeGPSPosition(new ChangeGPSPositionContract { TelemetryId = telemetryId, Latitude = 50.94, Longitude = 6.96 }, ResourceDataSourceEnum.Telemetry);

        var stored = await context.Set<MissionResource>().AsNoTracking().SingleAsync(mr => mr.Id == missionResource.Id);
        Assert.Equal(50.94, stored.MapLatitude);
    }
}
