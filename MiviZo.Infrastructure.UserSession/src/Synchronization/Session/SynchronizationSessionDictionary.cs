using System.Collections;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Interfaces.Synchronization.Session;

namespace MiviZo.Infrastructure.UserSession.Synchronization.Session;

/// <summary>
/// One shared session dictionary of the given kind. The instance is read from the shared storage,
/// and operations begun here are written back to it when they are disposed.
/// </summary>
public class SynchronizationSessionDictionary<TDictionary> : ISynchronizationSessionDictionary<TDictionary>
    where TDictionary : class, IDictionary, new()
{
    private readonly ISynchronizationSessionDataStorage storage;

    public SynchronizationSessionDictionary(ISynchronizationSessionDataStorage storage, ESessionDictionaryType sessionDictionaryType)
    {
        this.storage = storage;
        SessionDictionaryType = sessionDictionaryType;
    }

    public ESessionDictionaryType SessionDictionaryType { get; }

    public Task<TDictionary> GetInstance()
    {
        return storage.AddOrGetDictionary<TDictionary>(SessionDictionaryType);
    }

    public SynchronizationSessionOperation<TDictionary> BeginOperation(bool forceOverride = false)
    {
        return new SynchronizationSessionOperation<TDictionary>(this, forceOverride);
    }

    public Task ApplyOperation(SynchronizationSessionOperation<TDictionary> operation, bool forceOverride = false)
    {
        return storage.ApplySharedDataOperations(operation, forceOverride);
    }
}
