using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// A value that describes how the client and server should establish a secure SSL/TLS connection.
    /// </summary>
    [GenerateClientEnum]
    public enum EmailSecureSocketOptionEnum
    {
        /// <summary>
        /// None is 1, not 0, so an unset numeric field does not match any member.
        /// </summary>
        [TranslationKey("EmailSecureSocketOptionEnum_None")]
        None = 1,
         
        [TranslationKey("EmailSecureSocketOptionEnum_Auto")]
        Auto = 2,

        [TranslationKey("EmailSecureSocketOptionEnum_SslOnConnect")]
        SslOnConnect = 3,

        [TranslationKey("EmailSecureSocketOptionEnum_StartTls")]
        StartTls = 4,

        [TranslationKey("EmailSecureSocketOptionEnum_StartTlsWhenAvailable")]
        StartTlsWhenAvailable = 5,
    }
}
