/*
 * Two data holders for the RabbitMQ server configuration. The first is an immutable result holding
 * a generated file's name, type and bytes, which are set once through its constructor. The second
 * carries the SSL inputs for generating the file: port, certificate paths, key password and
 * encryption mode.
 */
using Common.Enums;  
  
namespace DomainServices.Contracts.Administration.SynchronizationConfiguration  
{  public class RabbitServerConfigurationFileContract  
  {  
    public byte[] FileContent { get; private set; }  
  
    public string FileType { get; private set; }  
  
    public string FileName { get; private set; }  
  
    public RabbitServerConfigurationFileContract(string fileName, string fileType, byte[] content)  
    {  
      this.FileName = fileName;  
      this.FileType = fileType;  
      this.FileContent = content;  
    }  
  }  
  
  /// <summary>
  /// Its values are meant to replace the placeholders defined in RabbitServerSslFileExtension.
  /// </summary>
  public class RabbitServerConfigurationFileGenerateContract  
  {  
    public int SslPort { get; set; }  
  
    public string SslServerCaCertificatePath { get; set; }  
  
    public string SslServerCertificatePath { get; set; }  
  
    public string SslServerCertificateKeyPath { get; set; }  
  
    public string SslServerCertificateKeyPassword { get; set; }  
  
    public ConnectionEncryptionModeEnum SslServerConnectionEncryptionMode { get; set; }  
  }  
}
