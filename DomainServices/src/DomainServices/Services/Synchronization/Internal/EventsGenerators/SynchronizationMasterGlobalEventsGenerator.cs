/*
 * Builds the full set of global synchronization events from a start date. It runs every injected
 * global event creator in ascending Order and concatenates their results. Creators run one after
 * another. The elapsed time after each one is recorded with its event count, and the performance
 * log is written at info level when all have finished. Any exception is wrapped in a
 * SynchronizationException.
 */
using Common.Extensions;
using Common.Logging;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Interfaces.Synchronization.Internal.EventsGenerators;

namespace DomainServices.Services.Synchronization.Internal.EventsGenerators;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public class SynchronizationMasterGlobalEventsGenerator : ISynchronizationMasterGlobalEventsGenerator
{
    private readonly ILogger logger;
    private readonly IEnumerable<ISynchronizationGlobalEventCreator> globalEventsCreators;

    public SynchronizationMasterGlobalEventsGenerator(
        IEnumerable<ISynchronizationGlobalEventCreator> globalEventsCreators,
        ILogger logger)
    {
        this.globalEventsCreators = globalEventsCreators;
        this.logger = logger;
    }

    public async Task<List<BaseSynchronizationEvent>> GenerateEvents(DateTime? startDate)
    {
        try
        {
            var st = new StopwatchPerformanceLoggerExtension($"SynchronizationMasterGlobalEventsGenerator.GenerateEvents");

            var items = new List<BaseSynchronizationEvent>();

            // OrderBy is stable, so creators that share an Order value keep their injected order.
            var orderedCreators = globalEventsCreators.OrderBy(a => a.Order);

            st.AddEntry($"before loop orderedCreators");

            foreach (var creator in orderedCreators)
            {
                // Each creator is awaited before the next one starts, so the events in the result
                // follow creator order.
                var creatorEvents = await creator.CreateEvents(startDate);
                items.AddRange(creatorEvents);
                st.AddEntry($"after CreateEvents of {creator.GetType().Name}, events count: {creatorEvents.Count}");
            }

            st.AddEntry($"after loop orderedCreators");

            logger.Info(st.Finish());

            return items;
        }
        catch (Exception ex)
        {
            throw new SynchronizationException("Error during global events generation", ex);
        }
    }
}
