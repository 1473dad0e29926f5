/*
 * Data holders describing the synchronization system. One holds a state snapshot made of master
 * nodes, client nodes, client-to-master assignments and queue information. The others carry the
 * input for testing a connection, with a client variant that adds site and name.
 */
using Common.Enums;  
using Common.Enums.EntityEnums;  
using Services.Synchronization.RabbitMqManagement;  
  
namespace DomainServices.Contracts.Administration.SynchronizationConfiguration  
{  public class SynchronizationSystemStateContract  
  {  
    public List<MasterNodeContract> MasterNodes { get; set; }

    public List<ClientNodeContract> ClientNodes { get; set; }

    public List<SystemAssignmentContract> SystemAssignments { get; set; }

    public IReadOnlyList<QueueInfo> QueueInfos { get; set; }

  }  
  public class MasterNodeContract  
  {  
    public String Name { get; set; }

    public int Loads { get; set; }

    public Boolean IsPrimary { get; set; }

    public DateTime? LastDataBaseConnection { get; set; }

    public DateTime? LastRabbitMQConnection { get; set; }

  }  
  public class SystemAssignmentContract  
  {  
    public String ClientName { get; set; }

    public String Master { get; set; }

    public Boolean Consume { get; set; }

  }  
  public class ClientNodeContract  
  {  
    public String Name { get; set; }

    public String ResponsibleMaster { get; set; }

    public DateTime? LastDataBaseConnection { get; set; }

    public DateTime? LastRabbitMQConnection { get; set; }

  }  
  public class TestSynchronizationConfigurationConnectionClientContract : TestSynchronizationConfigurationConnectionContract  
  {  
    public string Site { get; set; }

    public string Name { get; set; }

  }  
  /// <summary>
  /// The Port and SslPort setters ignore zero, so a form that posts 0 for an empty field keeps the
  /// value that was already set.
  /// </summary>
  public class TestSynchronizationConfigurationConnectionContract  
  {  
    private int? ssPort;

    private int? port;

    public SynchronizationRoleEnum SynchronizationRole { get; set; }

    public string Url { get; set; }

    public string Username { get; set; }

    public string ManagementUsername { get; set; }

    public string ManagementPassword { get; set; }

    public string ManagementUrl { get; set; }

    public string Password { get; set; }

    public bool IsPasswordChanged { get; set; }

    /// <summary>
    /// Assigning 0 is ignored, e.g. after SslPort = 5671, setting SslPort = 0 still leaves 5671.
    /// Assigning null passes the check and clears the value.
    /// </summary>
    public int? SslPort
    { 
      get => this.ssPort; 
      set
      {
        if (value != 0)
          this.ssPort = value;
      } 
    }

    public bool IsSTOMP { get; set; }

    /// <summary>
    /// Same rule as SslPort: zero is skipped and null clears the value.
    /// </summary>
    public int? Port
    { 
      get => this.port; 
      set
      {
        if (value != 0)
          this.port = value;
      } 
    }

    public string VirtualHost { get; set; }

    public string SslCertificatePath { get; set; }

    public string SslCertificatePassword { get; set; }

    public string SslCertificateServerName { get; set; }

    public ConnectionEncryptionModeEnum ConnectionEncryptionMode { get; set; }

  }  
}
