/*
 * Holds an inbox server's type, host, port, user and secure socket option for display. The port is
 * kept as text, unlike the integer port of the connection test input. The constructor takes the
 * server type last but assigns it first, so callers must follow the parameter order.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.EmailDetails
{
    public class InboxDetailsContract
    {
        public EmailInServerTypeEnum InboxServerType { get; set; }
        public string InboxServer { get; set; }
        public string InboxPort { get; set; }
        public string InboxUser { get; set; }
        public EmailSecureSocketOptionEnum InboxSecureSocketOption { get; set; }

        public InboxDetailsContract(string server, string port, string user, EmailSecureSocketOptionEnum secureSocketOption, EmailInServerTypeEnum inboxServerType)
        {
            InboxServerType = inboxServerType;
            InboxServer = server;
            InboxPort = port;
            InboxUser = user;
            InboxSecureSocketOption = secureSocketOption;
        }
    }
}
