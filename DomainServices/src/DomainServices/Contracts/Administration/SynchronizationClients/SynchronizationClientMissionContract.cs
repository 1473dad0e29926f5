using System;  
  
namespace DomainServices.Contracts.Administration.SynchronizationClients  
{  
  /// <summary>  
  /// General contract for mission assigned to client  
  /// </summary>  
  public class SynchronizationClientMissionContract  
  {  
    /// <summary>
    /// The client is identified by name here, not by id.
    /// </summary>
    public string ClientName { get; set; }

    public Guid MissionId { get; set; }  
  }  
}
