/*
 * Base mail-server details for a connection test: host, port, secure socket option and
 * credentials. The inbox and outbox variants extend it.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Dto.Common;

public class TestConnectionSettingsDto
{
    public string? Server { get; set; }
    public int Port { get; set; }
    public EmailSecureSocketOptionEnum SecureSocketOption { get; set; }
    public string? User { get; set; }
    public string Password { get; set; }
}
