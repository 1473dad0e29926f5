/*
 * Tracks, for each master-side client and mission, the sync status, whether to synchronize, the
 * initial queue name, and the last synchronized and published events and date.
 */
using DomainModel.Common.Entities.Abstractions;
using Common.Enums;

namespace DomainModel.Entitites;
public class SynchronizationMasterClientMission : SitedEntity
{
    /// <summary>
    /// By EF naming convention this key pairs with the SynchronizationClient navigation, whose type
    /// is SynchronizationMasterClient.
    /// </summary>
    public Guid SynchronizationClientId { get; set; }
    public Guid MissionId { get; set; }
    public SynchronizationMissionClientStatusEnum SynchronizationMissionClientStatus { get; set; }
    public bool ShouldSynchronize { get; set; }
    public string InitialQueueName { get; set; }
    public Guid? LastSynchronizedEventId { get; set; }
    public Guid? LastPublishedEventId { get; set; }
    public DateTime? LastPublishedDate { get; set; }
    public virtual Mission Mission { get; set; }
    public virtual SynchronizationMasterClient SynchronizationClient { get; set; }
}
