using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel.Entitites;
using DomainServices.Contracts.InternalCommunication;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Security.Roles;
using DomainServices.Services.MissionServices.Organogram;
using Moq;

namespace Backend.Tests.DomainServicesRules;

/// <summary>
/// The structure change message data of the organogram, read from the stored areas and roles. The
/// receivers come from the project's role-based StructureChangeReceiversSubservice (the wired one
/// reads the licence); the message-sending collaborators are not reached by these calls.
/// </summary>
[Collection(nameof(DomainServicesDatabaseFixture))]
public class StructureChangeSubserviceTests(DomainServicesDatabaseFixture fixture)
{
    /// <summary>
    /// Role configurations are cached per site for the process, so they are reloaded here as a role
    /// change does in the program.
    /// </summary>
    private static async Task<StructureChangeSubservice> CreateService(DomainServicesDatabaseFixture fixture, global::DomainModel.DataEntitiesContextProvider provider)
    {
        var receivers = new StructureChangeReceiversSubservice(fixture.Repository<Role>(provider));
        var roleConfigurationManager = new RoleConfigurationManager(fixture.Repository<Role>(provider), fixture.SecurityContextProvider,
            Mock.Of<IChangeClientNotifier<CacheReloadEvent>>());
        await roleConfigurationManager.RefreshRoleConfigurations(notifyClients: false);

        return new StructureChangeSubservice(provider, null, null, null, null, fixture.Repository<OrganogramArea>(provider),
            receivers, roleConfigurationManager, null, null, null);
    }

    [Fact]
    public async Task Deleting_a_sector_gives_its_name_mission_receivers_and_the_radio_role_flag()
    {
        using var signIn = fixture.SignIn();
        using var provider = fixture.CreateContextProvider();
        var missionId = await fixture.Repository<Mission>(provider).AddAsync(new Mission { AlarmKeyword = "Fire", CreatorUserId = fixture.UserId });
        var areaId = await fixture.Repository<OrganogramArea>(provider).AddAsync(new OrganogramArea { MissionId = missionId, Type = OrganogramAreaTypeEnum.Sector, Name = "Sector A" });
        var roleId = await fixture.Repository<Role>(provider).AddAsync(new Role { Name = "Radio operator", Functions = RoleFunctionEnum.Radio | RoleFunctionEnum.ReceiveStructureChangeMessages });

        var data = await (await CreateService(fixture, provider)).GetStructureChangeMessageDataWhenDelete(areaId, null, OrganogramAreaTypeEnum.Sector, roleId);

        Assert.Equal(OrganogramStructureChangeModeEnum.DeleteSector, data.Mode.Value);
        Assert.Equal("Sector A", data.Name);
        Assert.Equal(missionId, data.MissionId);
        Assert.True(data.IsRadioRole);
        Assert.Contains(data.Receivers, r => r.RoleId == roleId && r.RoleName == "Radio operator");
    }

    [Fact]
    public async Task Deleting_an_area_of_another_type_is_refused()
    {
        using var signIn = fixture.SignIn();
        using var provider = fixture.CreateContextProvider();
        var missionId = await fixture.Repository<Mission>(provider).AddAsync(new Mission { AlarmKeyword = "Flood", CreatorUserId = fixture.UserId });
        var areaId = await fixture.Repository<OrganogramArea>(provider).AddAsync(new OrganogramArea { MissionId = missionId, Type = OrganogramAreaTypeEnum.Dispatch, Name = "Dispatch" });

        await Assert.ThrowsAsync<Exception>(async () => await (await CreateService(fixture, provider)).GetStructureChangeMessageDataWhenDelete(areaId, null, OrganogramAreaTypeEnum.Dispatch, null));
    }

    [Fact]
    public async Task Adding_gives_data_only_for_sectors_subsectors_and_subitems_and_tolerates_an_unknown_role()
    {
        using var signIn = fixture.SignIn();
        using var provider = fixture.CreateContextProvider();
        var service = await CreateService(fixture, provider);
        var missionId = Guid.NewGuid();

        AddEditOrganogramStandardItemContract Item(OrganogramAreaTypeEnum type) =>
            new() { MissionId = missionId, RoleId = Guid.NewGuid(), Type = (int)type, Name = "Sub 1", IsPlanned = false, IsHiddenExternally = false };

        var forDispatch = await service.GetStructureChangeMessageDataWhenAdd(Guid.NewGuid(), Item(OrganogramAreaTypeEnum.Dispatch));
        var forSubsector = await service.GetStructureChangeMessageDataWhenAdd(Guid.NewGuid(), Item(OrganogramAreaTypeEnum.Subsector));

        Assert.Null(forDispatch);
        Assert.Equal(OrganogramStructureChangeModeEnum.Subsector, forSubsector.Mode.Value);
        Assert.Equal("Sub 1", forSubsector.Name);
        Assert.Equal(missionId, forSubsector.MissionId);
        Assert.False(forSubsector.IsRadioRole);
    }
}
