using System.Collections;
using System.Collections.Concurrent;
using Common.Enums.EntityEnums;
using Common.Security;
using Contracts.Maps;
using DomainModel.Security;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Security;
using DomainServices.Security.Helpers;
using DomainServices.Security.Sessions;
using MiviZo.Infrastructure.UserSession;
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Interfaces.Synchronization.Session;
using MiviZo.Infrastructure.UserSession.Models;
using MiviZo.Infrastructure.UserSession.Services;
using MiviZo.Infrastructure.UserSession.Synchronization.Session;
using Moq;

namespace Backend.Tests.UserSession;

using RolesDictionary = ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>;

public class UserSessionTests
{
    /// <summary>
    /// Shared session storage kept in memory; it records what the session code hands to it.
    /// </summary>
    private sealed class InMemorySessionStorage : ISynchronizationSessionDataStorage
    {
        public readonly Dictionary<ESessionDictionaryType, IDictionary> Dictionaries = new();
        public readonly List<UserSessionDataOperationsDto> CommittedSessionOperations = new();
        public readonly List<(IDictionary Initial, IDictionary Final)> AppliedOperations = new();

        public Task<TDictionary> AddOrGetDictionary<TDictionary>(ESessionDictionaryType type) where TDictionary : class, IDictionary, new()
        {
            if (!Dictionaries.TryGetValue(type, out var dictionary))
            {
                Dictionaries[type] = dictionary = new TDictionary();
            }

            return Task.FromResult((TDictionary)dictionary);
        }

        public async Task ApplySharedDataOperations<TDictionary>(SynchronizationSessionOperation<TDictionary> operation, bool forceOverwrite = false) where TDictionary : class, IDictionary, new()
            => AppliedOperations.Add((await operation.GetInitialInstance(), await operation.GetInstance()));

        public Task ApplyUserSessionDataOperations(UserSessionDataOperationsDto userSessionDataOperationsDto, bool forceOverwrite = false)
        {
            // The store clears its lists after the commit, so a copy is kept.
            CommittedSessionOperations.Add(new UserSessionDataOperationsDto(
                userSessionDataOperationsDto.SiteId,
                userSessionDataOperationsDto.RemoveOperations.ToList(),
                userSessionDataOperationsDto.AddOperations.ToList(),
                userSessionDataOperationsDto.UpdateOperations.ToList()));
            return Task.CompletedTask;
        }

        public Task PublishMissionAktionEvent(MissionAktionEventContract missionAktionEventContract) => Task.CompletedTask;
        public Task PublishSessionEvent(Guid siteId, string clientName) => Task.CompletedTask;
        public Task PublishUserRolePermissionChangeEvent(SetActiveRolesContract contract) => Task.CompletedTask;
        public Task PublishUserRoleReadinessChangeEvent(Guid siteId, RoleReadinessChangedEvent roleEvent) => Task.CompletedTask;
    }

    private static readonly Guid SiteId = Guid.NewGuid();
    private static readonly Guid RoleId = Guid.NewGuid();

    /// <summary>
    /// A security context as the server reads it from the claims of a user's access token.
    /// </summary>
    private static SiteSecurityContext UserContext(Guid userId) => new(
        ClaimsHelper.GetClaimsList(new ClaimsWithSiteIdContract
        {
            SiteId = SiteId,
            UserId = userId,
            UserName = "operator",
            TypeOfUser = (int)TypeOfUserEnum.User,
            Roles = [RoleId],
            CurrentRoleId = RoleId,
        }).ToDictionary(claim => claim.Type, claim => claim.Value));

    private static UserSessionDataContext NewDataContext(InMemorySessionStorage storage, params UserSessionData[] sessions)
        => new(
            new SitedUserSessionDataSnapshot(SiteId, sessions.ToDictionary(session => session.UserId)),
            new UserSessionDataContextOperationStore(storage),
            null);

    [Fact]
    public async Task Session_created_from_token_claims_is_read_back_and_committed_for_its_site()
    {
        var storage = new InMemorySessionStorage();
        var userId = Guid.NewGuid();
        var session = new UserSessionData("access-token", UserContext(userId), false);

        await using (var dataContext = NewDataContext(storage))
        {
            Assert.True(await dataContext.AddSession(userId, session));
            Assert.False(await dataContext.AddSession(userId, session));

            var read = dataContext.GetSingle(userId);
            Assert.Same(session, read);
            Assert.Equal(SiteId, read.SiteId);
            Assert.Equal(TypeOfUserEnum.User, read.UserType);
            Assert.Equal([RoleId], read.AllowedRoleIds);
        }

        var committed = Assert.Single(storage.CommittedSessionOperations);
        Assert.Equal(SiteId, committed.SiteId);
        Assert.Same(session, Assert.Single(committed.AddOperations).OperationData);
        Assert.Empty(committed.RemoveOperations);
    }

    [Fact]
    public async Task Removed_session_is_gone_and_its_removal_is_committed()
    {
        var storage = new InMemorySessionStorage();
        var userId = Guid.NewGuid();
        var session = new UserSessionData("access-token", UserContext(userId), false);

        await using (var dataContext = NewDataContext(storage, session))
        {
            Assert.Same(session, await dataContext.RemoveSession(userId));
            Assert.Null(await dataContext.RemoveSession(userId));
            Assert.Null(dataContext.GetSingle(userId));
        }

        Assert.Equal(userId, Assert.Single(Assert.Single(storage.CommittedSessionOperations).RemoveOperations).OperationData);
    }

    [Fact]
    public void Impersonation_gives_the_claims_user_on_the_site_until_it_ends()
    {
        var userId = Guid.NewGuid();
        var provider = new SecurityContextProvider(new Microsoft.AspNetCore.Http.HttpContextAccessor());

        using (provider.Impersonate(new ClaimsWithSiteIdContract { SiteId = SiteId, UserId = userId, TypeOfUser = (int)TypeOfUserEnum.HostedServiceExecutor, Roles = [] }))
        {
            var context = provider.Get();
            Assert.Equal(userId, context.UserId);
            Assert.Equal(SiteId, Assert.IsAssignableFrom<ISiteContext>(context).SiteId);
            Assert.True(context.IsAuthenticated);
        }

        Assert.Null(provider.Get());
    }

    [Fact]
    public void Activity_refresh_with_another_token_does_not_extend_the_session()
    {
        var session = new UserSessionData("access-token", UserContext(Guid.NewGuid()), false) { LastActivityDate = DateTime.UtcNow.AddHours(-2) };
        var lastActivity = session.LastActivityDate;

        Assert.False(session.TryRefreshLastActivityDate("stolen-token"));
        Assert.Equal(lastActivity, session.LastActivityDate);

        Assert.True(session.TryRefreshLastActivityDate("access-token"));
        Assert.True(session.LastActivityDate > lastActivity);
    }

    [Fact]
    public async Task Role_change_made_in_a_shared_operation_is_written_back_as_a_change()
    {
        var storage = new InMemorySessionStorage();
        var userId = Guid.NewGuid();
        var controllerId = Guid.NewGuid();
        var status = new UserRolesAndMissionsStatus(userId, false, DateTime.UtcNow, null);
        status.ActiveRoles[RoleId] = new UserActiveRoleStatus(userId, null, RoleId, ReadinessTypeEnum.Ready);
        var roles = await storage.AddOrGetDictionary<RolesDictionary>(ESessionDictionaryType.UserRolesAndMissionsDictionary);
        roles[SiteId] = new() { [controllerId] = new() { [userId] = status } };
        var dictionary = new SynchronizationSessionDictionary<RolesDictionary>(storage, ESessionDictionaryType.UserRolesAndMissionsDictionary);

        await using (var operation = dictionary.BeginOperation())
        {
            (await operation.GetInstance())[SiteId][controllerId][userId].ActiveRoles[RoleId].Readiness = ReadinessTypeEnum.Tired;
        }

        await using (dictionary.BeginOperation())
        {
        }

        Assert.Equal(2, storage.AppliedOperations.Count);
        var (initial, final) = storage.AppliedOperations[0];
        Assert.Equal(ReadinessTypeEnum.Ready, ((RolesDictionary)initial)[SiteId][controllerId][userId].ActiveRoles[RoleId].Readiness);
        Assert.True(SynchronizationSessionHelper.CompareUserRolesAndMissionsStatusDictionary((RolesDictionary)initial, (RolesDictionary)final));
        var (unchangedInitial, unchangedFinal) = storage.AppliedOperations[1];
        Assert.False(SynchronizationSessionHelper.CompareUserRolesAndMissionsStatusDictionary((RolesDictionary)unchangedInitial, (RolesDictionary)unchangedFinal));
    }

    [Fact]
    public async Task Mission_opened_by_a_user_without_department_is_written_back_as_a_change()
    {
        var storage = new InMemorySessionStorage();
        var userId = Guid.NewGuid();
        var roles = await storage.AddOrGetDictionary<RolesDictionary>(ESessionDictionaryType.UserRolesAndMissionsDictionary);
        roles[SiteId] = new() { [Guid.Empty] = new() { [userId] = new UserRolesAndMissionsStatus(userId, false, DateTime.UtcNow, null) } };
        var dictionary = new SynchronizationSessionDictionary<RolesDictionary>(storage, ESessionDictionaryType.UserRolesAndMissionsDictionary);

        await using (var operation = dictionary.BeginOperation())
        {
            (await operation.GetInstance())[SiteId][Guid.Empty][userId].OpenMissions.Add(new OpenedMission(Guid.NewGuid(), false));
        }

        var (initial, final) = Assert.Single(storage.AppliedOperations);
        Assert.True(SynchronizationSessionHelper.CompareUserRolesAndMissionsStatusDictionary((RolesDictionary)initial, (RolesDictionary)final));
    }

    [Fact]
    public async Task Session_added_after_a_shared_context_ended_is_committed()
    {
        var storage = new InMemorySessionStorage();
        var userId = Guid.NewGuid();
        var securityContextProvider = new SecurityContextProvider(new Microsoft.AspNetCore.Http.HttpContextAccessor());
        var provider = new UserSessionProvider(new SynchronizationSessionDataFactory(storage), securityContextProvider,
            new UserSessionDataContextOperationStore(storage), null);
        using var impersonation = securityContextProvider.Impersonate(new ClaimsWithSiteIdContract { SiteId = SiteId, UserId = userId, TypeOfUser = (int)TypeOfUserEnum.HostedServiceExecutor, Roles = [] });

        await using (provider.GetSharedUserSessionDataContext())
        {
        }

        var session = new UserSessionData("access-token", UserContext(userId), false);
        await using (var dataContext = await provider.GetUserSessionDataContext())
        {
            Assert.True(await dataContext.AddSession(userId, session));
        }

        Assert.Same(session, Assert.Single(storage.CommittedSessionOperations.Last().AddOperations).OperationData);
    }

    [Fact]
    public async Task First_viewer_of_a_map_in_a_mission_is_recorded_when_opened_here_and_when_opened_on_a_peer()
    {
        var manager = new MapSessionManager(Mock.Of<ISynchronizationSettingsService>(s => s.GetSynchronizationClientInfo() == new SynchronizationClientContract(null, "client", null, null, null)), Mock.Of<IEventEmitter>(), Mock.Of<IUserSessionManager>(), null);
        var (missionId, peerMissionId, mapId, userId) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());

        Assert.True(await manager.TrySetMapCurrentViewerId(SiteId, missionId, mapId, userId, false));
        Assert.Equal([mapId], manager.GetUserMapsInViewMode(userId, missionId));

        Assert.True(manager.TrySetMapCurrentViewerIdFromEvent(new MapSessionUpdateContract { SiteId = SiteId, MissionId = peerMissionId, MapId = mapId, UserId = userId }));
        Assert.Equal([mapId], manager.GetUserMapsInViewMode(userId, peerMissionId));
    }
}
