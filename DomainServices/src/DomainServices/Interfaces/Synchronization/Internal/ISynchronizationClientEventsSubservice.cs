/*
 * Client event operations: emits an offline event or a document archive event, each returning a
 * boolean, and consumes an incoming event with no result.
 */
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationClientEventsSubservice
{
    Task<bool> EmitOfflineEvent(
        BaseSynchronizationEvent currentEvent
    );

    Task<bool> EmitDocumentArchiveEvent(
        BaseDocumentArchiveSynchronizationEvent currentEvent
    );

    Task ConsumeEvent(BaseSynchronizationEvent synchronizationEvent);
}
