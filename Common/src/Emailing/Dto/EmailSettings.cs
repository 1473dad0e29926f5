/*
 * Email server settings: a base with the server and its credentials, plus inbox and outbox
 * variants; the outbox also needs a sender address to be valid.
 */
using Common.Enums;
using EntityEnums = Common.Enums.EntityEnums;

namespace Emailing.Dto;

public class EmailInboxSettings : BaseEmailSettings
{
    public EmailInServerTypeEnum ServerType { get; set; }
}

public class EmailOutboxSettings : BaseEmailSettings
{
    public string EmailAddress { get; set; }
    public string SenderIdentification { get; set; }

    public override bool IsValid()
    {
        return base.IsValid() && !string.IsNullOrEmpty(EmailAddress);
    }
}

public abstract class BaseEmailSettings
{
    public string Server { get; set; }
    public int Port { get; set; }
    public EntityEnums.EmailSecureSocketOptionEnum SecureSocketOption { get; set; }
    public string User { get; set; }
    public string Password { get; set; }
    public virtual bool IsValid()
    {
        // Here isValid is true when something is missing, meaning server, user or password is
        // empty; the method returns its negation, and the port is not checked.
        bool isValid = (string.IsNullOrEmpty(Server) || string.IsNullOrEmpty(User)) || string.IsNullOrEmpty(Password);
        return !isValid;
    }

}
