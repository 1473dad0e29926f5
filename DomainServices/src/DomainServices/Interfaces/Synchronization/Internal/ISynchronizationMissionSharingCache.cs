/*
 * Caches header lists per mission id, and adds or removes clients keyed by mission id and client
 * name.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationMissionSharingCache
{
    List<string> GetHeaders(Guid missionId);
    void SetHeaders(Guid missionId, List<string> headers);
    void AssignClient(Guid missionId, string client);
    void RemoveClient(Guid missionId, string client);
}
