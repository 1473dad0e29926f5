/*
 * Exchanges user session state between master and clients. UpdateSessionMaster merges the sessions
 * and open-role dictionaries received from a node into the user session manager. It then answers
 * with the manager's full current dictionaries, so the caller gets the merged state rather than an
 * echo of what it sent.
 */
using MiviZo.Infrastructure.UserSession.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationSessionSubservice : ISynchronizationSessionSubservice
{
    private readonly IUserSessionManager userSessionManager;
    private readonly IRepository<Mission> missionsRepository;

    public SynchronizationSessionSubservice(
        IUserSessionManager userSessionManager,
        ISynchronizationSettingsService synchronizationSettingsService,
        ISecurityClientNotifier securityClientNotifier,
        IRoleConfigurationManager roleConfigurationManager,
        IOpenRolesAndMissionsManager openRolesAndMissionsManager,
        ISynchronizationInternalClientProvider synchronizationInternalClientProvider, 
        IRepository<Mission> missionsRepository)
    {
        this.userSessionManager = userSessionManager;
        this.missionsRepository = missionsRepository;
    }

    /// <summary>
    /// The reply is built from fresh reads after the merge, so it includes entries the caller did
    /// not send.
    /// </summary>
    public async Task<SessionSynchronizationContract> UpdateSessionMaster(SessionSynchronizationContract sessionSynchronizationContract)
    {
        var userRemovedFromMission = new List<MissionRolesChangedContract>();

        var contract = new SessionSynchronizationContract();
        
        // The three dictionaries from the incoming contract are passed in as one event, and this
        // call is awaited before any reads below.
        await userSessionManager.UpdateUserSessionDicFromEvent(new MiviZo.Infrastructure.UserSession.Contracts.MissionAktionEventContract
        {
            UserSessionDictinary = sessionSynchronizationContract.SiteSessions,
            UserRolesAndMissionsDictionary = sessionSynchronizationContract.SiteDepartmentUserSessions,
            MobileUserRolesAndMissionsDictionary = sessionSynchronizationContract.MobileSiteDepartmentUserSessions
        });

        // The reads run after the merge completes, so each dictionary reflects the update above.
        contract.SiteSessions = await userSessionManager.GetSessionDic();
        contract.SiteDepartmentUserSessions = await userSessionManager.GetUserOpenRolesDic();
        contract.MobileSiteDepartmentUserSessions = await userSessionManager.GetMobileUserOpenRolesDic();

        return contract;
    }

    public async Task<bool> UpdateClientSession()
    {
        return false;
    }

    private async Task<SessionSynchronizationContract> AdjustSessionToClientState(SessionSynchronizationContract sessionSynchronizationContract)
    {
        var currentExistedMissions = await missionsRepository.GetAll().Select(a => a.Id).ToListAsync();

        foreach (var site in sessionSynchronizationContract.SiteDepartmentUserSessions.Keys)
        {
            foreach (var departament in sessionSynchronizationContract.SiteDepartmentUserSessions[site].Keys)
            {
                foreach (var session in sessionSynchronizationContract.SiteDepartmentUserSessions[site][departament].Values)
                {
                    session.OpenMissions = session.OpenMissions.Where(a => currentExistedMissions.Contains(a.MissionId)).ToHashSet();
                }
            }
        }

        return sessionSynchronizationContract;
    }

    private string GetSessionSynchronizationEndpoint()
    {
        return "api/synchronization/session-sync";
    }
}
