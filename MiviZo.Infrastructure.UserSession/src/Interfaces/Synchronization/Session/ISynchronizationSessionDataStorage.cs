/*
 * Declares the storage behind synchronization sessions. It asynchronously adds or gets a
 * dictionary by session dictionary type and applies operations to shared dictionaries. It also
 * applies batches of user session data operations. Its four publish methods match the signatures
 * of those in the user session data context operation store.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Models;
using MiviZo.Infrastructure.UserSession.Services;
using MiviZo.Infrastructure.UserSession.Synchronization.Session;

namespace MiviZo.Infrastructure.UserSession.Interfaces.Synchronization.Session;

public interface ISynchronizationSessionDataStorage
{
    Task<TDictionary> AddOrGetDictionary<TDictionary>(ESessionDictionaryType type)
        where TDictionary : class, IDictionary, new();

    /// <summary>
    /// Takes an operation for one dictionary type, with the same constraint as AddOrGetDictionary.
    /// forceOverwrite defaults to false here and in ApplyUserSessionDataOperations.
    /// </summary>
    Task ApplySharedDataOperations<TDictionary>(SynchronizationSessionOperation<TDictionary> operation, bool forceOverwrite = false)
        where TDictionary : class, IDictionary, new();

    Task ApplyUserSessionDataOperations(UserSessionDataOperationsDto userSessionDataOperationsDto, bool forceOverwrite = false);
    Task PublishMissionAktionEvent(MissionAktionEventContract missionAktionEventContract);
    Task PublishSessionEvent(Guid siteId, string clientName);
    Task PublishUserRolePermissionChangeEvent(SetActiveRolesContract contract);
    Task PublishUserRoleReadinessChangeEvent(Guid siteId, RoleReadinessChangedEvent roleEvent);
}
