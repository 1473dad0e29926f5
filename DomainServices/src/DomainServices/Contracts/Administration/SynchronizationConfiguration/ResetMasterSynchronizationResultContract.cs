using DomainServices.Contracts.Common;  
  
namespace DomainServices.Contracts.Administration.SynchronizationConfiguration  
{  
  /// <summary>  
  /// Represents result of resetting master node in synchronization configuration  
  /// </summary>  
  public class ResetMasterSynchronizationResultContract : OperationResultContract  
  {  
    /// <summary>
    /// Set when a reset is already running.
    /// </summary>
    public bool IsResetInProgress { get; set; }  
  
    /// <summary>
    /// Set when the node's synchronization role does not allow a reset.
    /// </summary>
    public bool IsInvalidSynchronizationRole { get; set; }  
  }  
}
