using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using Enums;
using Framework.DataAccess.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

/// <summary>
/// Client-side synchronization record; LastSynchronizedGlobalEventId is the point from which the
/// client resumes.
/// </summary>
public class SynchronizationClient : SitedEntity
{
    public Guid? LastSynchronizedGlobalEventId { get; set; }

    /// <summary>
    /// Whether the client should use the mission access that contains its department station
    /// </summary>
    public bool UseDepartmentMissionAccess { get; set; }

    /// <summary>
    /// Whether the client should only synchronize the active mission
    /// </summary>
    public bool OnlyActiveMissionSynchronization { get; set; }

    /// <summary>
    /// Whether the client should synchronize ELS missions
    /// </summary>
    public bool AllowElsMissionSynchronization { get; set; }

    /// <summary>
    /// Defaults to true, so a new client counts as always offline until this is changed.
    /// </summary>
    public bool IsAlwaysOffline { get; set; } = true;

    /// <summary>
    /// Whether the client should make a full synchronization
    /// </summary>
    public bool FullSynchronization { get; set; }

    /// <summary>
    /// Two separate states: State holds the synchronization state and ClientState holds the
    /// database state.
    /// </summary>
    public SynchronizationClientStateEnum State { get; set; }
    public ClientDataBaseState ClientState { get; set; }
    /// <summary>
    /// Storing the syncqueue name
    /// </summary>
    public string SynchronizationQueueName { get; set; }

    /// <summary>
    /// Storing the BrokerDateTime of the client
    /// </summary>
    public DateTime? LastQueueBrokerDate { get; set; }
}
