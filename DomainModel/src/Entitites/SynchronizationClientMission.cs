/*
 * Tracks, for each mission, a synchronization client's state, the last event it synchronized, its
 * queue name and whether message synchronization is enabled.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using Enums;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

public class SynchronizationClientMission : SitedEntity
{
    public Guid MissionId { get; set; }
    public SynchronizationMissionStateEnum State { get; set; }
    public Guid? LastSynchronizedEventId { get; set; }
    /// <summary>
    /// Storing the syncqueue name
    /// </summary>
    public string SynchronizationQueueName { get; set; }

    public bool IsMessageSynchronizationEnabled { get; set; }
}
