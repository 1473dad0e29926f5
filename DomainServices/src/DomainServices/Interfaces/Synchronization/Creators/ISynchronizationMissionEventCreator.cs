/*
 * A mission-scoped event creator builds mission synchronization events for one mission id from an
 * optional date, with forExport defaulting to false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Events;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface ISynchronizationMissionEventCreator : ISynchronizationEventCreator
{
    Task<List<BaseMissionSynchronizationEvent>> CreateEvents(Guid missionId, DateTime? dateFrom,
        bool forExport = false
    );
}
