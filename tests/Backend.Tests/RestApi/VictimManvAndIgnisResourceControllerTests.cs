using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.AgentsApi.Contracts.Resources;
using MiviZo.AgentsApi.Controllers;
using MiviZo.AgentsApi.Services;
using MiviZo.RestApi.Contracts.Victim;
using MiviZo.RestApi.Controllers;
using MiviZo.RestApi.Interfaces;
using MiviZo.RestApi.Services;
using Moq;
using static Common.Consts;

namespace Backend.Tests.RestApi;

/// <summary>
/// Victims, victim positions, MANV and the Ignis ACP resource update through their controllers,
/// resolved from the program's container behind the licence filter.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class VictimManvAndIgnisResourceControllerTests(RestApiHostFixture host)
{
    private static DataEntitiesContext Context(IServiceScope scope) =>
        scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();

    private static async Task<Mission> StoreMission(IServiceScope scope)
    {
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow, ExternalId = "M-" + Guid.NewGuid().ToString("N") };
        var context = Context(scope);
        context.Mission.Add(mission);
        await context.SaveChangesAsync();
        return mission;
    }

    [Fact]
    public async Task Victims_added_in_bulk_include_the_group_without_a_gender_age()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = await StoreMission(scope);
        var controller = ActivatorUtilities.CreateInstance<VictimController>(scope.ServiceProvider);

        var result = (await controller.AddMultiple(new AddMultipleVictimsRestApiContract
        {
            VictimsTriageData =
            [
                new() { GenderAgeEnum = VictimGenderAgeEnum.AdultFemale, TriageEnum = VictimTriageEnum.First, Count = 1 },
                new() { TriageEnum = VictimTriageEnum.Third, Count = 2 },
            ],
        }, mission.Id, null)).Value;

        Assert.True(result.Success, result.Message);
        var victims = await Context(scope).Victim.AsNoTracking().Where(v => v.MissionId == mission.Id).ToListAsync();
        Assert.Equal(3, victims.Count);
        Assert.Equal(2, victims.Count(v => v.GenderAgeEnum == null && v.TriageEnum == VictimTriageEnum.Third));
    }

    [Fact]
    public async Task Victims_added_in_bulk_get_external_ids_by_update_of_their_route_ids_and_are_found_and_deleted_by_them()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = await StoreMission(scope);
        var controller = ActivatorUtilities.CreateInstance<VictimController>(scope.ServiceProvider);
        await controller.AddMultiple(new AddMultipleVictimsRestApiContract { VictimsTriageData = [new() { GenderAgeEnum = VictimGenderAgeEnum.Senior, TriageEnum = VictimTriageEnum.First, Count = 2 }] }, mission.Id, null);
        var ids = await Context(scope).Victim.Where(v => v.MissionId == mission.Id).Select(v => v.Id).ToListAsync();
        Assert.Equal(2, ids.Count);

        foreach (var (id, name) in ids.Zip(new[] { "Lena", "Paul" }))
        {
            var externalId = "V-" + Guid.NewGuid().ToString("N");
            var updated = (await controller.Update(new VictimRestApiContract { ExternalId = externalId, FirstName = name, TriageEnum = VictimTriageEnum.First }, id, mission.Id, null)).Value;

            Assert.True(updated.Success, updated.Message);
            var found = (await controller.Get(externalId, mission.Id, null)).Value;
            Assert.Equal((id, name), (found.Id, found.FirstName));
            Assert.True((await controller.Delete(externalId, mission.Id, null)).Success);
        }
    }

    [Fact]
    public async Task A_victim_position_posted_by_telemetry_id_is_stored()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = await StoreMission(scope);
        var telemetryId = "T-" + Guid.NewGuid().ToString("N");
        await scope.ServiceProvider.GetRequiredService<IVictimRestApiService>().Add(new VictimRestApiContract { TelemetryId = telemetryId, FirstName = "Eva", TriageEnum = VictimTriageEnum.Second }, mission.Id);
        var controller = ActivatorUtilities.CreateInstance<VictimPositionController>(scope.ServiceProvider);

        var added = await controller.AddByTelemetryId(new VictimPositionRestApiContract { MapLatitude = 48.1m, MapLongitude = 11.5m }, telemetryId);
        var moved = await controller.UpdateByTelemetryId(new VictimPositionRestApiContract { MapLatitude = 48.2m, MapLongitude = 11.6m }, telemetryId);

        Assert.True(added.Success, added.Message);
        Assert.True(moved.Success, moved.Message);
        var position = (await controller.GetByTelemetryId(telemetryId)).Value;
        Assert.Equal(48.2m, position.MapLatitude);
        Assert.Equal(11.6m, position.MapLongitude);
    }

    [Fact]
    public async Task A_victim_moved_by_telemetry_id_keeps_its_rescue_protocol_url()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = await StoreMission(scope);
        var telemetryId = "T-" + Guid.NewGuid().ToString("N");
        await scope.ServiceProvider.GetRequiredService<IVictimRestApiService>().Add(new VictimRestApiContract { TelemetryId = telemetryId, FirstName = "Ida", TriageEnum = VictimTriageEnum.Second }, mission.Id);
        var context = Context(scope);
        await context.Victim.Where(v => v.TelemetryId == telemetryId).ExecuteUpdateAsync(v => v.SetProperty(x => x.RescueProtocolUrl, "https://rescue.example.org/p/7"));
        var controller = ActivatorUtilities.CreateInstance<VictimPositionController>(scope.ServiceProvider);

        var moved = await controller.UpdateByTelemetryId(new VictimPositionRestApiContract { MapLatitude = 48.3m, MapLongitude = 11.7m }, telemetryId);

        Assert.True(moved.Success, moved.Message);
        Assert.Equal("https://rescue.example.org/p/7", await context.Victim.AsNoTracking().Where(v => v.TelemetryId == telemetryId).Select(v => v.RescueProtocolUrl).SingleAsync());
    }

    [Fact]
    public async Task A_manv_is_added_and_updated_by_its_external_id()
    {
        using var scope = await host.NewSignedInRequest();
        var controller = ActivatorUtilities.CreateInstance<ManvController>(scope.ServiceProvider);
        var externalId = "MANV-" + Guid.NewGuid().ToString("N");

        var added = await controller.AddUpdateMANV(new AddEditMANVContract { externalId = externalId, Title = "Bus crash", StartDate = DateTime.UtcNow });
        var updated = await controller.AddUpdateMANV(new AddEditMANVContract { externalId = externalId, Title = "Bus crash A9", MANV_Einsatznummer = "E-17" });

        Assert.True(added.Success, added.Message);
        Assert.True(updated.Success, updated.Message);
        Assert.Equal(added.Id, updated.Id);
        var stored = await controller.GetManv(externalId);
        Assert.Equal("Bus crash A9", stored.Title);
        Assert.Equal("E-17", stored.MANV_Einsatznummer);
    }

    [Fact]
    public async Task The_history_summary_takes_the_previous_destination_and_doctor_from_their_own_entries()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = await StoreMission(scope);
        var telemetryId = "T-" + Guid.NewGuid().ToString("N");
        await scope.ServiceProvider.GetRequiredService<IVictimRestApiService>().Add(new VictimRestApiContract { TelemetryId = telemetryId, FirstName = "Ole", TriageEnum = VictimTriageEnum.First }, mission.Id);
        var context = Context(scope);
        var victimId = await context.Victim.Where(v => v.TelemetryId == telemetryId).Select(v => v.Id).SingleAsync();
        var start = DateTime.UtcNow;
        VictimHistory Entry(VictimFieldEnum field, string value, int minute) =>
            new() { VictimId = victimId, UserId = UsersIds.AdministratorId, VictimField = field, Value = value, DateCreated = start.AddMinutes(minute) };
        context.AddRange(Entry(VictimFieldEnum.TransferredDestination, "Hospital North", 0), Entry(VictimFieldEnum.TransferredDestination, "Hospital South", 1),
            Entry(VictimFieldEnum.TriageDuringEvaluation, "Dr. Weber", 0), Entry(VictimFieldEnum.TriageDuringEvaluation, "Dr. Roth", 1));
        await context.SaveChangesAsync();

        var summary = Assert.Single(await scope.ServiceProvider.GetRequiredService<IVictimService>().GetHistorySummaryForVictims(new VictimHistorySummaryRequestContract { VictimIds = [victimId] }));

        Assert.Equal(("Hospital North", "Dr. Weber"), (summary.PreviousDestination, summary.PreviousDoctorResourceName));
    }

    [Fact]
    public async Task Connecting_a_manv_by_an_unknown_id_fails()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = await StoreMission(scope);
        var controller = ActivatorUtilities.CreateInstance<ManvController>(scope.ServiceProvider);

        var result = await controller.connectMANV(mission.Id, Guid.NewGuid(), null);

        Assert.False(result.Success);
    }

    [Fact]
    public async Task An_ignis_acp_status_of_a_resource_of_the_mission_is_stored_with_the_feed_offset()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = await StoreMission(scope);
        var monitoringId = Random.Shared.Next(100000, 999999);
        var resource = new Resource { Id = Guid.NewGuid(), Name = "Engine ACP", RadioCall = "Florian ACP", ExternalId = "RES-" + Guid.NewGuid().ToString("N"), IsActive = true };
        var missionResource = new MissionResource { Id = Guid.NewGuid(), MissionId = mission.Id, Resource = resource, Name = resource.Name, ResourceMissionStatusEnum = ResourceMissionStatusEnum.Mission };
        var context = Context(scope);
        context.AddRange(resource, missionResource, new MissionResourceDevice { Resource = missionResource, MonitoringId = monitoringId.ToString() });
        await context.SaveChangesAsync();
        var controller = ActivatorUtilities.CreateInstance<IgnisACPResourceController>(scope.ServiceProvider);

        var result = Assert.IsType<OkObjectResult>(await controller.UpdateResource(new UpdateResourceContract
        {
            ResourceExternalId = resource.ExternalId,
            MissionExternalId = mission.ExternalId,
            MonitoringId = monitoringId,
            FMS = (int)FMSResourceStatusEnum.Status3,
            Offset = 7,
        }));

        Assert.Equal(ResourceUpdateResultEnum.Saved, ((ResourceUpdateResponseContract)result.Value).FMSResultEnum);
        Assert.Equal(FMSResourceStatusEnum.Status3, (await Context(scope).Resources.AsNoTracking().SingleAsync(r => r.Id == resource.Id)).FMSStatusEnum);
    }

    [Fact]
    public async Task An_ignis_acp_update_with_only_coordinates_takes_a_resource_over_onto_the_mission()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = await StoreMission(scope);
        var resource = new Resource { Id = Guid.NewGuid(), Name = "Engine ACP 2", RadioCall = "Florian ACP 2", ExternalId = "RES-" + Guid.NewGuid().ToString("N"), IsActive = true };
        var context = Context(scope);
        context.Add(resource);
        await context.SaveChangesAsync();
        // Adding a resource to a mission needs the licence's Resources feature, which the test host has not, so the add stands in.
        AddResourcesContract takenOver = null;
        var missionResources = new Mock<IMissionResourceService>();
        missionResources.Setup(s => s.Add(It.IsAny<AddResourcesContract>())).Callback<AddResourcesContract>(c => takenOver = c)
            .ReturnsAsync(new AddResourcesResultContract(ResourceAddEditResultEnum.Success, null));
        var service = ActivatorUtilities.CreateInstance<IgnisACPResourceService>(scope.ServiceProvider, missionResources.Object);

        var result = await service.UpdateResourece(new UpdateResourceContract
        {
            ResourceExternalId = resource.ExternalId,
            MissionExternalId = mission.ExternalId,
            Latitude = 48.1,
            Longitude = 11.5,
        });

        Assert.True(result.ResourceAddResult);
        var added = Assert.Single(takenOver.Resources);
        Assert.Equal(resource.Id, added.Id);
        Assert.Null(added.FMSStatus);
        Assert.Equal(48.1, added.Location.MapLatitude);
    }

    [Fact]
    public async Task The_total_victim_count_of_a_mission_counts_every_triage_category()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = await StoreMission(scope);
        await ActivatorUtilities.CreateInstance<VictimController>(scope.ServiceProvider).AddMultiple(new AddMultipleVictimsRestApiContract
        {
            VictimsTriageData = [new() { TriageEnum = VictimTriageEnum.First, Count = 2 }, new() { TriageEnum = VictimTriageEnum.Dead, Count = 1 }],
        }, mission.Id, null);

        Assert.Equal(3, scope.ServiceProvider.GetRequiredService<IVictimService>().GetAllVictims(new VictimFilterContract { MissionId = mission.Id }));
    }

    [Fact]
    public async Task A_victim_with_an_unknown_sector_neither_stores_its_new_image_nor_deletes_its_old_one()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = await StoreMission(scope);
        var telemetryId = "T-" + Guid.NewGuid().ToString("N");
        await scope.ServiceProvider.GetRequiredService<IVictimRestApiService>().Add(new VictimRestApiContract { TelemetryId = telemetryId, FirstName = "Tom", TriageEnum = VictimTriageEnum.Second }, mission.Id);
        var context = Context(scope);
        await context.Victim.Where(v => v.TelemetryId == telemetryId).ExecuteUpdateAsync(v => v.SetProperty(x => x.DocumentArchiveImageFileId, Guid.NewGuid()));
        var victimId = await context.Victim.Where(v => v.TelemetryId == telemetryId).Select(v => v.Id).SingleAsync();
        var images = new Mock<IImageFileService>();
        images.Setup(s => s.DownloadFile(It.IsAny<FileLocationContract>())).ReturnsAsync(new DownloadResultContract { Content = [9] });
        images.Setup(s => s.UploadFile(It.IsAny<UploadFileContract>(), It.IsAny<Guid?>())).ReturnsAsync(new SuccessfulFileOperationResultContract { CreatedFileId = Guid.NewGuid() });
        var service = ActivatorUtilities.CreateInstance<VictimRestApiService>(scope.ServiceProvider, images.Object);
        var unknownSector = new VictimRestApiContract { FirstName = "Tom", SectorExternalId = "S-" + Guid.NewGuid().ToString("N"), Image = [1, 2, 3] };

        await Assert.ThrowsAsync<InvalidOperationException>(() => service.Add(unknownSector, mission.Id));
        await Assert.ThrowsAsync<InvalidOperationException>(() => service.Update(unknownSector, victimId, mission.Id));

        images.Verify(s => s.UploadFile(It.IsAny<UploadFileContract>(), It.IsAny<Guid?>()), Times.Never);
        images.Verify(s => s.DeleteFile(It.IsAny<FileLocationContract>()), Times.Never);
    }
}
