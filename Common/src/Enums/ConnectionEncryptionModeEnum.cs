using Common.Attributes;

namespace Common.Enums;

/// <summary>
/// Defines connection encryption modes.
/// </summary>
[GenerateClientEnum]
public enum ConnectionEncryptionModeEnum
{
    /// <summary>
    /// Forced encryption off.
    /// </summary>
    [TranslationKey("ConnectionEncryptionModeEnum_NoEncryption")]
    NoEncryption = 1,

    /// <summary>
    /// Only server certificate is checked.
    /// </summary>
    [TranslationKey("ConnectionEncryptionModeEnum_ServerCertificate")]
    ServerCertificate = 2,

    /// <summary>
    /// Both server and application certificates are checked.
    /// </summary>
    [TranslationKey("ConnectionEncryptionModeEnum_ServerAndApplicationCertificate")]
    ServerAndApplicationCertificate = 3,
}
