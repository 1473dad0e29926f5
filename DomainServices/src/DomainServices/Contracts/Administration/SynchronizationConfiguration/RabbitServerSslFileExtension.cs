/*
 * Constants and helpers for filling in a RabbitMQ configuration template: placeholder tokens to
 * replace, setting keys, and the configuration file name.
 */
using Common.Enums;  
  
namespace DomainServices.Contracts.Administration.SynchronizationConfiguration  
{  public static class RabbitServerSslFileExtension  
  {  
    public static string PortPlaceholder => "<port>";  
  
    public static string CertificatePathPlaceholder => "<certfile>";  
  
    public static string CertificateKeyPathPlaceholder => "<keyfile>";  
  
    public static string CertificatePassword => "ssl_options.password";  
  
    /// <summary>
    /// Prefixing a setting with "# " turns it into a comment line in rabbitmq.conf, which disables
    /// that setting.
    /// </summary>
    public static string CertificatePasswordLocked => "# " + CertificatePassword;  
  
    public static string CertificatePasswordPlaceholder => "<password>";  
  
    public static string CaCertificatePath => "ssl_options.cacertfile";  
  
    public static string CaCertificatePathLocked => "# " + CaCertificatePath;  
  
    public static string CaCertificatePathPlaceholder => "<cacertfile>";  
  
    public static string VerifyPeerPlaceholder => "<verifypeer>";  
  
    public static string FailIfNoPeerCertPlaceholder => "<fail_if_no_peer_cert>";  
  
    public static string ConfigurationFileName => "rabbitmq.conf";  
  
    /// <summary>
    /// Converts Windows separators to forward slashes, e.g. "C:\certs\ca.pem" becomes
    /// "C:/certs/ca.pem".
    /// </summary>
    public static string ToConfigPath(this string path)  
    {  
      return path.Replace('\\', '/');  
    }  
  
    /// <summary>
    /// Maps the flag to the RabbitMQ verify option: true gives "verify_peer" and false gives
    /// "verify_none".
    /// </summary>
    public static string GetVerifyPeerValue(bool shouldVerify)  
    {  
      return shouldVerify ? "verify_peer" : "verify_none";  
    }  
  }  
}
