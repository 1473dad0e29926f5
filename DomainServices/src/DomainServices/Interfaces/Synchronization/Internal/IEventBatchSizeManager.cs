/*
 * Tracks two batch sizes, one for events and one for documents, each with a getter and an update
 * that takes a count and the elapsed time of a run.
 */
using System;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface IEventBatchSizeManager
{
    int GetCurrentBatchSize();
    void UpdateBatchSizeAfterRun(int processedCount, TimeSpan elapsed);
    int GetCurrentDocBatchSize();
    void UpdateDocsBatchSizeAfterRun(int eventsCount, TimeSpan swElapsed);
}
