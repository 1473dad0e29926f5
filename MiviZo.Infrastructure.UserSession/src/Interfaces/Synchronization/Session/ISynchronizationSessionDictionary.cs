/*
 * Declares a typed synchronization dictionary tagged with its session dictionary type. Callers
 * either get the instance asynchronously, or begin an operation and later pass it back to
 * ApplyOperation. Both of those calls take forceOverride, which defaults to false.
 */
using System.Collections;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Synchronization.Session;

namespace MiviZo.Infrastructure.UserSession.Interfaces.Synchronization.Session;

public interface ISynchronizationSessionDictionary<TDictionary> where TDictionary : class, IDictionary, new()
{
    ESessionDictionaryType SessionDictionaryType { get; }
    Task<TDictionary> GetInstance();
    SynchronizationSessionOperation<TDictionary> BeginOperation(bool forceOverride = false);
    Task ApplyOperation(SynchronizationSessionOperation<TDictionary> operation, bool forceOverride = false);
}
