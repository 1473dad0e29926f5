/*
 * Decides how a caller synchronizes, from two repositories. Any locally stored synchronization
 * client wins over a master client matched by name. The department-access flag on whichever record
 * is found picks the "with department access" variant.
 */
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Repositories;

namespace DomainServices.Services.Security.Internal;

public class SynchronizationModeProviderService : ISynchronizationModeProviderService
{
    private readonly ISecurityEntitiesRepository<SynchronizationClient> synchronizationClientRepository;
    private readonly ISecurityEntitiesRepository<SynchronizationMasterClient> synchronizationMasterClientRepository;

    public SynchronizationModeProviderService(
        ISecurityEntitiesRepository<SynchronizationClient> synchronizationClientRepository,
        ISecurityEntitiesRepository<SynchronizationMasterClient> synchronizationMasterClientRepository)
    {
        this.synchronizationClientRepository = synchronizationClientRepository;
        this.synchronizationMasterClientRepository = synchronizationMasterClientRepository;
    }

    /// <summary>
    /// Checks run in a fixed order: empty name, then local client, then master client by name, then
    /// Other.
    /// </summary>
    public async Task<SynchronizationModeEnum> Get(string clientName)
    {
        // A null or empty name returns Other before any repository is queried, even if a local
        // client exists.
        if (string.IsNullOrEmpty(clientName))
        {
            return SynchronizationModeEnum.Other;
        }

        // The local client is fetched with no filter, so the presence of any SynchronizationClient
        // row selects local-API mode, whatever clientName is.
        SynchronizationClient clientViaLocalApi = await GetSynchronizationClient();

        if (clientViaLocalApi != null)
        {
            return clientViaLocalApi.UseDepartmentMissionAccess ?
                SynchronizationModeEnum.ClientViaLocalApi_WithDepartmentAcess :
                SynchronizationModeEnum.ClientViaLocalApi;
        }

        SynchronizationMasterClient clientViaMasterApi = await GetSynchronizationMasterClient(clientName);
        if (clientViaMasterApi != null)
        {
            // The condition is negated, so a master client with UseDepartmentMissionAccess set to
            // true maps to ClientViaMasterApi_WithDepartmentAcess.
            return !clientViaMasterApi.UseDepartmentMissionAccess ?
                SynchronizationModeEnum.ClientViaMasterApi :
                SynchronizationModeEnum.ClientViaMasterApi_WithDepartmentAcess;
        }

        return SynchronizationModeEnum.Other;
    }

    private async Task<SynchronizationClient> GetSynchronizationClient()
    {
        SynchronizationClient client = await synchronizationClientRepository.GetFirstOrDefaultAsync();
        return client;
    }

    private async Task<SynchronizationMasterClient> GetSynchronizationMasterClient(string clientName)
    {
        // Name is compared exactly, and the first match is used if several share a name.
        SynchronizationMasterClient client = await synchronizationMasterClientRepository.GetFirstOrDefaultAsync(x => x.Name == clientName);
        return client;
    }
}
