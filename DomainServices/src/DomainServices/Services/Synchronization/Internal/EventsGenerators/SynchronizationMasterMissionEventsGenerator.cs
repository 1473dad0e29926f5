/*
 * Builds a mission's synchronization events from a given date. It runs every mission event creator
 * in ascending Order and concatenates their output, logging and wrapping any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Logging;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Interfaces.Synchronization.Internal.EventsGenerators;
using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.Services.Synchronization.Internal.EventsGenerators;

public class SynchronizationMasterMissionEventsGenerator : ISynchronizationMasterMissionEventsGenerator
{
    private readonly IEnumerable<ISynchronizationMissionEventCreator> missionEventsCreators;

    private readonly ILogger logger;

    public SynchronizationMasterMissionEventsGenerator(
        ILogger logger,
        IServiceProvider serviceProvider)
    {
        this.logger = logger;
        // The creators are resolved from the service provider once, at construction. This instance
        // keeps that set for all later calls.
        this.missionEventsCreators = serviceProvider.GetServices<ISynchronizationMissionEventCreator>();
    }

    public async Task<List<BaseMissionSynchronizationEvent>> GenerateEvents(Guid missionId,
        DateTime? dateFrom)
    {
        try
        {
            var items = new List<BaseMissionSynchronizationEvent>();

            var orderedCreators = missionEventsCreators.OrderBy(a => a.Order);

            foreach (var creator in orderedCreators)
            {
                // Each creator gets the mission id, the date and false, and is awaited before the
                // next one starts. Results therefore keep creator order, and creators with equal
                // Order keep their resolved order.
                items.AddRange(await creator.CreateEvents(missionId, dateFrom, false));
            }

            return items;
        }
        catch (Exception ex)
        {
            logger.Error(ex, "");
            throw new SynchronizationException("Error during mission events generation", ex);
        }
    }
}
