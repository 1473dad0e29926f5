/*
 * Declares a factory that builds synchronization session dictionaries and fetches a snapshot of
 * one site's user session data asynchronously. Dictionaries are chosen by session dictionary type
 * and must be reference types implementing IDictionary with a parameterless constructor.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Services;
using MiviZo.Infrastructure.UserSession.Synchronization.Session;

namespace MiviZo.Infrastructure.UserSession.Interfaces.Synchronization.Session;

public interface ISynchronizationSessionDataFactory
{
    SynchronizationSessionDictionary<TDictionary> CreateDictionary<TDictionary>(ESessionDictionaryType type) where TDictionary : class, IDictionary, new();
    Task<SitedUserSessionDataSnapshot> GetSitedUserSessionDataSnapshot(Guid siteId);
}
