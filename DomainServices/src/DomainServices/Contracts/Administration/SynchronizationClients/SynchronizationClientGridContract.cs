using Common.Enums;  
using DomainServices.Services.Synchronization.Internal.Management;  
  
namespace DomainServices.Contracts.Administration.SynchronizationClients  
{  
  /// <summary>  
  /// Contract used to represent synchronization client row in grid  
  /// </summary>  
  public class SynchronizationClientGridContract  
  {  
    /// <summary>  
    /// Id of client  
    /// </summary>  
    public Guid Id { get; set; }  
  
    /// <summary>  
    /// Name of client  
    /// </summary>  
    public string Name { get; set; }  
  
    /// <summary>  
    /// Is full synchronization  
    /// </summary>  
    public bool FullSynchronization { get; set; }  
  
    /// <summary>  
    /// Is only active mission synchronization  
    /// </summary>  
    public bool OnlyActiveMissionSynchronization { get; set; }  
  
    /// <summary>  
    /// Use department mission acces  
    /// </summary>  
    public bool UseDepartmentMissionAccess { get; set; }

    /// <summary>  
    /// Active status  
    /// </summary>  
    public bool IsActive { get; set; }

    /// <summary>  
    /// Allow els mission synchronization  
    /// </summary>  
    public bool AllowElsMissionSynchronization { get; set; }

    /// <summary>
    /// Events generation mode of client
    /// </summary>
    public ClientGenerateEventsModeEnum EventsGenerationMode { get; set; }

    /// <summary>
    /// Events generation mode as text
    /// </summary>
    public string EventsGenerationModeString { get; set; }

    /// <summary>
    /// Date of the last published global event
    /// </summary>
    public DateTime? LastPublishedGlobalEventDate { get; set; }

    /// <summary>
    /// Date of the last client notification
    /// </summary>
    public DateTime? LastClientNotificationDate { get; set; }

    /// <summary>
    /// Whole days since the last published global event
    /// </summary>
    public int? DaysSinceLastPublishedEvent { get; set; }

    /// <summary>
    /// Whole days since the last client notification
    /// </summary>
    public int? DaysSinceLastClientNotification { get; set; }

    /// <summary>  
    /// List of departments  
    /// </summary>  
    public List<SynchronizationClientGridDepartmentContract> Departments { get; set; }

    /// <summary>  
    /// Last activity date  
    /// </summary>  
    public DateTime? LastActivityDate { get; set; }

    /// <summary>  
    /// number of master events  
    /// </summary>  
    public int NumberOfMasterEvents { get; set; }  
  
    /// <summary>  
    /// number of client events  
    /// </summary>  
    public int NumberOfClientEvents { get; set; }  
  
    /// <summary>  
    /// Is always offline At that time the client is unable to consume from master server regardless of actual network connectivity.  
    /// </summary>  
    public bool isAlwaysOffline { get; set; }

    /// <summary>  
    /// List of active users  
    /// </summary>  
    public List<string> ActiveUsers { get; set; }

    /// <summary>  
    /// Version number of client  
    /// </summary>  
    public string VersionNumber { get; internal set; }

    /// <summary>
    /// The database state of the client as reported for the grid.
    /// </summary>
    public Enums.ClientDataBaseState State { get; set; }

    /// <summary>
    /// Department changes recorded for this client.
    /// </summary>
    public DepartmentChangeLog DepartmentChangeLog { get; set; }

    /// <summary>
    /// Whether the client requires an update.
    /// </summary>
    public bool NeedUpdate { get; set; }

    /// <summary>
    /// Whether the client version can work with the master's version.
    /// </summary>
    public bool IsVersionCompatibleWithMaster { get; set; }
  }  
  
  /// <summary>  
  /// Contract used to represent departments search list  
  /// </summary>  
  public class SynchronizationClientGridDepartmentContract  
  {  
    /// <summary>  
    /// Department identification  
    /// </summary>  
    public Guid DepartmentId { get; set; }

    /// <summary>  
    /// Department name  
    /// </summary>  
    public string DepartmentName { get; set; }  
  }  
}
