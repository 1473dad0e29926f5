/*
 * Removes missions of category Els from a mission query unless the current synchronization setup
 * allows them. ShouldSynchronizeElsMissions makes the decision. With no synchronization, or when
 * the request has no synchronization client name, it lets every mission through. A master checks
 * the named client's flags, and any other role reads the local client settings.
 */
using Common.Enums.EntityEnums;
using Common.Extensions;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Services.Missions;

public class MissionSynchronizationAccessSubservice(
    IHttpContextAccessor httpContextAccessor,
    ISynchronizationSettingsService synchronizationSettingsService,
    ISynchronizationMasterClientsSubservice synchronizationMasterClientsSubservice,
    ISynchronizationClientStateManager synchronizationClientStateManager
) : IMissionSynchronizationAccessSubservice
{
    /// <summary>
    /// Only adds a Where clause to the IQueryable and runs nothing, so the filter takes effect
    /// wherever the caller later executes the query.
    /// </summary>
    public async Task<IQueryable<Mission>> FilterMissionBySynchronizationAccess(IQueryable<Mission> missions)
    {
        return await ShouldSynchronizeElsMissions() ? missions : SkipElsMissions(missions);
    }

    private IQueryable<Mission> SkipElsMissions(IQueryable<Mission> missions)
    {
        return missions.Where(a => a.MissionCategory != MissionCategoryEnum.Els);
    }

    private async Task<bool> ShouldSynchronizeElsMissions()
    {
        var synchronizationRole = synchronizationSettingsService.GetSynchronizationRole();
        if (synchronizationRole == SynchronizationRoleEnum.NoSynchronization)
        {
            return true;
        }

        var clientName = httpContextAccessor.HttpContext.GetSynchronizationClientNameFromContext();
        // An empty or missing client name applies no restriction, whatever the role.
        if (!string.IsNullOrEmpty(clientName))
        {
            if (synchronizationRole == SynchronizationRoleEnum.Master)
            {
                var client = await synchronizationMasterClientsSubservice.GetClient(clientName);
                // On a master, either full synchronization or the explicit Els flag on that client
                // is enough to keep Els missions.
                return client.FullSynchronization || client.AllowElsMissionSynchronization;
            }

            // Reached by any role other than NoSynchronization and Master. The decision then comes
            // from this server's own client settings rather than from the named client.
            var clientSettings = await synchronizationClientStateManager.GetSynchronizationClientSettings();
            return clientSettings.AllowElsMissionSynchronization;
        }

        return true;
    }
}
