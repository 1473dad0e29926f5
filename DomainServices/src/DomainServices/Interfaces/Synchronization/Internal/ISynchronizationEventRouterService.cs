/*
 * Assigns clients to an event and keeps per-mission client assignments. Clients are added and
 * removed by mission id and client name, and a mission's header list can be read.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationEventRouterService
{
    Task AssignClients(
        BaseSynchronizationEvent synchronizationEvent
    );

    void AssignClientToMission(Guid missionId, string client);
    List<string> GetHeadersForMission(Guid missionId);
    void RemoveClientFromMission(Guid missionId, string client);
}
