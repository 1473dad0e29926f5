/*
 * Holds SMTP server host, port, user and secure socket option for display; the port is text here,
 * and the constructor sets all four fields from its arguments in the same order.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.EmailDetails
{
    public class SMTPDetailsContract
    {
        public string SMTPServer { get; set; }
        public string SMTPPort { get; set; }
        public string SMTPUser { get; set; }
        public EmailSecureSocketOptionEnum SMTPSecureSocketOption { get; set; }

        public SMTPDetailsContract(string server, string port, string user, EmailSecureSocketOptionEnum secureSocketOption)
        {
            SMTPServer = server;
            SMTPPort = port;
            SMTPUser = user;
            SMTPSecureSocketOption = secureSocketOption;
        }
    }
}
