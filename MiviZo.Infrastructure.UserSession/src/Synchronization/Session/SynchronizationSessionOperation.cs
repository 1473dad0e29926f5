/*
 * Wraps one unit of work on a shared session dictionary. The constructor fetches the current
 * instance and, for the session types it recognises, stores a snapshot made by
 * SynchronizationSessionHelper. Callers read the live instance through GetInstance and the
 * snapshot through GetInitialInstance. Disposing the operation hands it back to the shared
 * dictionary's ApplyOperation together with the overwrite flag, so it must be disposed, for
 * example in an await using block, for that call to run.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Interfaces.Synchronization.Session;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Synchronization.Session;

public class SynchronizationSessionOperation<TDictionary> : IAsyncDisposable
    where TDictionary : class,IDictionary, new()
{

    private readonly ISynchronizationSessionDictionary<TDictionary> sharedDictionary;
    private readonly TDictionary initialInstanceCopy;
    private TDictionary? currentDictionaryInstance;
    public ESessionDictionaryType SessionType => sharedDictionary.SessionDictionaryType;

    private bool forceOverwrite = false;

    public SynchronizationSessionOperation(SynchronizationSessionDictionary<TDictionary> sharedDictionary, bool forceOverwrite = false)
    {
        this.sharedDictionary = sharedDictionary;
        this.forceOverwrite = forceOverwrite;
        // Blocks the calling thread until the shared dictionary returns its instance, because a
        // constructor cannot await.
        this.currentDictionaryInstance = sharedDictionary.GetInstance().GetAwaiter().GetResult();

        // If neither branch matches both the session type and the instance's concrete type,
        // initialInstanceCopy stays null.
        if (SessionType == ESessionDictionaryType.UserSessionDictionary && currentDictionaryInstance is ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>> siteSessionsDictionary)
        {
            var copy = SynchronizationSessionHelper.CreateCopySiteSessionsDictionary(siteSessionsDictionary) as TDictionary;
            this.initialInstanceCopy = copy;
        }

        if ((SessionType == ESessionDictionaryType.UserRolesAndMissionsDictionary || SessionType == ESessionDictionaryType.MobileUserRolesAndMissionsDictionary) &&
             currentDictionaryInstance is ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> userTypeMissionsDictionary)
        {
            var copy = SynchronizationSessionHelper.CreateCopyUserRolesAndMissionsStatusDictionary(userTypeMissionsDictionary) as TDictionary;
            this.initialInstanceCopy = copy;
        }
    }

    public Task<TDictionary> GetInitialInstance()
    {
        return Task.FromResult(this.initialInstanceCopy);
    }

    public async Task<TDictionary> GetInstance()
    {
        // Returns the instance fetched in the constructor, and asks the shared dictionary again
        // only if that instance was null.
        return this.currentDictionaryInstance ??= await sharedDictionary.GetInstance();
    }
    
    public async ValueTask DisposeAsync()
    {
        // Passes this operation and forceOverwrite, unchanged, to the shared dictionary.
        await sharedDictionary.ApplyOperation(this, forceOverwrite);
    }
}
