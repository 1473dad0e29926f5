/*
 * Translates the email security setting into the MailKit SecureSocketOptions value used when
 * connecting, with each named option mapped to its same-named counterpart.
 */
using MailKit.Security;

namespace Common.Enums.EntityEnums;

public static class EmailSecureSocketOptionEnumHelper
{
    public static SecureSocketOptions GetAsSecureSocketOptions(this EmailSecureSocketOptionEnum value)
    {
        // An undefined numeric value, such as an integer cast to the enum, falls to None, which in
        // MailKit means no SSL or TLS.
        return value switch
        {
            EmailSecureSocketOptionEnum.None => SecureSocketOptions.None,
            EmailSecureSocketOptionEnum.Auto => SecureSocketOptions.Auto,
            EmailSecureSocketOptionEnum.SslOnConnect => SecureSocketOptions.SslOnConnect,
            EmailSecureSocketOptionEnum.StartTls => SecureSocketOptions.StartTls,
            EmailSecureSocketOptionEnum.StartTlsWhenAvailable => SecureSocketOptions.StartTlsWhenAvailable,
            _ => SecureSocketOptions.None
        };
    }
}
