/*
 * Describes one synchronization client from the master's side: its name, sync options, event
 * generation mode, activity and version data, the node responsible for it, its database state and
 * the department stations it is allowed.
 */
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using Enums;
using Framework.DataAccess.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

public class SynchronizationMasterClient : SitedEntity
{
    /// <summary>
    /// Starts as true through the initializer; the name begins in lower case as declared.
    /// </summary>
    public bool isAlwaysOffline { get; set; } = true;

    public string Name { get; set; }
    public DateTime? LastClientNotificationDate { get; set; }
    public Guid? LastSynchronizedGlobalEventId { get; set; }
    public bool OnlyActiveMissionSynchronization { get; set; } = false;
    public DateTime ? LastPublishedGlobalEventDate { get; set; }
    public bool AllowElsMissionSynchronization { get; set; }
    public ClientGenerateEventsModeEnum EventsGenerationMode { get; set; }

    /// <summary>
    /// Whether the client should make a full synchronization
    /// </summary>
    public bool FullSynchronization { get; set; }
    
    /// <summary>
    /// Whether the client should use the mission access that contains its department station
    /// </summary>
    public bool UseDepartmentMissionAccess { get; set; }
    public bool IsActive { get; set; }

    public string VersionNumber { get; set; }
    public string DepartmentChangeLog { get; set; }
    public string ResponsibleNode { get; set; }
    public bool NeedUpdate { get; set; }

    /// <summary>
    /// Each allowed station is a SynchronizationMasterClientDepartmentStation row that points back
    /// here through SynchronizationMasterClientId.
    /// </summary>
    public virtual ICollection<SynchronizationMasterClientDepartmentStation> AllowedDepartments { get; set; }
    /// <summary>
    /// Uses the same ClientDataBaseState type as SynchronizationClient.ClientState.
    /// </summary>
    public ClientDataBaseState State { get; set; }
}
