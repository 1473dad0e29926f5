using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.General;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.MapObjects.SSR;
using DomainServices.Contracts.Mission.CheckLists;
using DomainServices.Contracts.Resources;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.CheckLists;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.Resources.Personnel;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
using Microsoft.AspNetCore.Routing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using static Common.Consts;

namespace Backend.Tests.DomainServicesRules;

/// <summary>
/// Resource administration and mission checklists through the program's own services, on the
/// PostgreSQL schema that the program's migrations build.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class ResourceStationsAndMissionChecklistTests(RestApiHostFixture host)
{
    [Fact]
    public async Task Resource_saved_with_an_administrative_department_station_is_linked_to_it()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var station = new DepartmentStation { Id = Guid.NewGuid(), Name = "Station North", Abbreviation = "SN" };
        context.Add(station);
        await context.SaveChangesAsync();

        var result = await scope.ServiceProvider.GetRequiredService<IResourceService>().Add(new AddEditResourceContract
        {
            Name = "Engine North",
            ServiceType = ResourceServicesEnum.Fire,
            IsActive = true,
            Devices = [],
            AdministrativeDepartmentStations = [station.Id]
        });

        Assert.True(result.Success, result.Message);
        var link = await context.Set<ResourceAdministrativeDepartmentStation>().AsNoTracking().SingleAsync(l => l.ResourceId == result.Id);
        Assert.Equal(station.Id, link.AdministrativeDepartmentStationId);
    }

    [Fact]
    public async Task Deleted_checklist_leaves_no_links_to_its_department_stations()
    {
        var checkList = new CheckList { Id = Guid.NewGuid(), Name = "Arrival " + Guid.NewGuid().ToString("N"), DepartmentStations = [new DepartmentStation { Id = Guid.NewGuid(), Name = "Station West", Abbreviation = "SW" }] };
        using (var scope = await host.NewSignedInRequest())
        {
            var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
            context.Add(checkList);
            await context.SaveChangesAsync();
        }

        using (var scope = await host.NewSignedInRequest())
        {
            await scope.ServiceProvider.GetRequiredService<ICheckListService>().DeleteMany(new ListIdsContract { Ids = [checkList.Id] });

            var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
            Assert.False(await context.Set<Dictionary<string, object>>("ChecklistDepartmentStation").AnyAsync(l => (Guid)l["ChecklistId"] == checkList.Id));
        }
    }

    [Fact]
    public async Task Resource_updated_from_the_api_without_a_home_station_keeps_its_home_station()
    {
        using var scope = await host.NewSignedInRequest();
        var service = scope.ServiceProvider.GetRequiredService<IResourceService>();
        var externalId = "RES-" + Guid.NewGuid().ToString("N");
        var added = await service.Add(new AddEditResourceContract { Name = "Engine South", ServiceType = ResourceServicesEnum.Fire, IsActive = true, Devices = [], ExternalId = externalId, HomeStation = "Depot South" });

        var updated = await service.AddUpdateFromAPILogic(new AddEditResourceContract { Name = "Engine South 2", ExternalId = externalId, Devices = [] });

        Assert.True(updated.Success, updated.Message);
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var stored = await context.Set<Resource>().AsNoTracking().SingleAsync(r => r.Id == added.Id);
        Assert.Equal(("Engine South 2", "Depot South"), (stored.Name, stored.HomeStation));
    }

    [Fact]
    public async Task Personnel_looked_up_by_an_id_that_matches_no_row_is_null()
    {
        using var scope = await host.NewSignedInRequest();

        Assert.Null(await scope.ServiceProvider.GetRequiredService<IPersonnelService>().GetSingle(Guid.NewGuid()));
    }

    [Fact]
    public async Task Search_data_of_a_mission_resource_keeps_the_person_count_sent()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        var resource = new Resource { Id = Guid.NewGuid(), Name = "Drone SSR", IsActive = true };
        var missionResource = new MissionResource { Id = Guid.NewGuid(), MissionId = mission.Id, Resource = resource, Name = resource.Name, ResourceMissionStatusEnum = ResourceMissionStatusEnum.Mission };
        context.AddRange(mission, resource, missionResource);
        await context.SaveChangesAsync();

        await scope.ServiceProvider.GetRequiredService<IResourceSSRDataService>().UpsertSSRData(new MissionResourceSSRDataAddEditContract
        {
            MissionResourceId = missionResource.Id, PersonCount = 3, PersonAges = [30, 8, 5], ClothingColors = [SSRClothingColorEnum.Red],
            PersonStatus = [SSRPersonStatus.Walking], DayTime = DateTime.UtcNow, Weather = SSRWeatherEnum.Clear
        });

        Assert.Equal(3, (await context.Set<MissionResourceSSRData>().AsNoTracking().SingleAsync(d => d.MissionResourceId == missionResource.Id)).PersonCount);
    }

    [Fact]
    public async Task Search_results_of_two_found_persons_are_both_reached_through_their_search_data()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        var missionResource = new MissionResource { Id = Guid.NewGuid(), MissionId = mission.Id, Resource = new Resource { Id = Guid.NewGuid(), Name = "Drone SSR 2", IsActive = true }, Name = "Drone SSR 2", ResourceMissionStatusEnum = ResourceMissionStatusEnum.Mission };
        var data = new MissionResourceSSRData { Id = Guid.NewGuid(), MissionResourceId = missionResource.Id, PersonCount = 2, DayTime = DateTime.UtcNow, IsSearchStarted = true };
        MissionResourceSSRResult Found(int personIndex) => new() { MissionResourceId = missionResource.Id, MissionResourceSSRDataId = data.Id, PersonIndex = personIndex, DetectionDateTime = DateTime.UtcNow, IsVisibleOnMap = true };
        context.AddRange(mission, missionResource, data, Found(0), Found(1));
        await context.SaveChangesAsync();

        var stored = await context.Set<MissionResourceSSRData>().AsNoTracking().Include(d => d.Results).SingleAsync(d => d.Id == data.Id);

        Assert.Equal(2, stored.Results.Count);
    }

    [Fact]
    public async Task Devices_listed_with_a_stored_resource_point_at_that_resource()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var resource = new Resource { Id = Guid.NewGuid(), Name = "Engine East", IsActive = true };
        context.AddRange(resource, new ResourceDevice("MON-" + Guid.NewGuid().ToString("N")[..8]) { Id = Guid.NewGuid(), ResourceId = resource.Id });
        await context.SaveChangesAsync();

        var stored = await context.Set<Resource>().AsNoTracking().Include(r => r.ResourceDevices).SingleAsync(r => r.Id == resource.Id);

        Assert.Equal(resource.Id, Assert.Single(new GetResourceContract(stored, null, [], null).CommunicationDevices).ResourceId);
    }

    /// <summary>
    /// On a synchronization client, a resource that another client created is not fully editable; one that this
    /// client created is.
    /// </summary>
    [Fact]
    public async Task Resource_created_on_another_synchronization_client_is_not_fully_editable()
    {
        using var scope = await host.NewSignedInRequest();
        var service = scope.ServiceProvider.GetRequiredService<IAdministrativeEntityService>();
        Task<EditPermissionEnum> Permission(string clientName)
        {
            var resource = new Resource { Name = "Engine West", IsEditable = false };
            resource.SetCreator(new AdministrativeEntityCreator { SynchronizationRole = SynchronizationRoleEnum.Client, ClientName = clientName });
            return service.GetEditPermissionAsync<Resource, ResourceAdministrativeDepartmentStation>(resource, SynchronizationRoleEnum.Client, null);
        }

        Assert.Equal(EditPermissionEnum.FullEdit, await Permission(scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsProvider>().Name));
        Assert.Equal(EditPermissionEnum.None, await Permission("Client West"));
    }

    /// <summary>
    /// A request body to hide a found person, validated as the controllers validate their bodies.
    /// </summary>
    [Fact]
    public void Hiding_a_found_person_needs_the_person_index_and_takes_index_zero()
    {
        using var scope = host.NewRequest();
        IEnumerable<string> Invalid(string body)
        {
            var request = new ActionContext(scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext, new RouteData(), new ActionDescriptor());
            scope.ServiceProvider.GetRequiredService<IObjectModelValidator>().Validate(request, null, "", JsonConvert.DeserializeObject<HideSSRPersonFoundContract>(body));
            return request.ModelState.Where(e => e.Value.Errors.Count > 0).Select(e => e.Key);
        }

        Assert.Equal(["PersonIndex"], Invalid($"{{\"ssrResultId\":\"{Guid.NewGuid()}\"}}"));
        Assert.Empty(Invalid($"{{\"ssrResultId\":\"{Guid.NewGuid()}\",\"personIndex\":0}}"));
    }

    /// <summary>
    /// The mission is stored as test data: creating one through MissionService reads the licence's
    /// features and stops without a licence. The checklist service itself reads no licence.
    /// </summary>
    [Fact]
    public async Task Mission_checklist_with_checked_items_is_saved_and_its_checks_changed()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        context.Add(mission);
        await context.SaveChangesAsync();
        var service = scope.ServiceProvider.GetRequiredService<IMissionCheckListService>();
        Task<MissionCheckListState> Stored(Guid id) => context.Set<MissionCheckListState>().AsNoTracking().Include(c => c.Items).SingleAsync(c => c.Id == id);

        var added = await service.Add(new MissionCheckListAddEditContract
        {
            Name = "Arrival",
            MissionId = mission.Id,
            RoleIds = [],
            Items = [new() { Name = "Water supply", IsChecked = true }, new() { Name = "Casualties counted" }]
        });
        var id = added.Id.Value;
        var contract = new MissionCheckListAddEditContract(await Stored(id));
        contract.Items.ForEach(i => i.IsChecked = !i.IsChecked);
        var edited = await service.Edit(id, contract);

        Assert.True(edited.Success, edited.Message);
        var items = (await Stored(id)).Items.ToDictionary(i => i.Name, i => i.IsChecked);
        Assert.Equal(new Dictionary<string, bool> { ["Water supply"] = false, ["Casualties counted"] = true }, items);
    }
}
