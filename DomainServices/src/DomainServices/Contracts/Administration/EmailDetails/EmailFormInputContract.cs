/*
 * Holds the form fields of an email configuration, covering an inbox server, an SMTP server,
 * footer text and a department. It maps these fields onto the Email entity in two ways:
 * GetEmailDetailsWithoutPasswords builds a new entity, and UpdateMailProperties overwrites an
 * existing one. Neither mapping copies the passwords, the password-changed flags or the footer
 * fields. ShouldDelete and IsValid only read the fields and change nothing.
 */
using Common.Attributes;
using Enums;

namespace DomainServices.Contracts.Administration.EmailDetails;

using DomainModel.Entitites;
using global::Common.Enums;
using global::Common.Enums.EntityEnums;
public class EmailFormInputContract
{
    public Guid? Id { get; set; }
    [EmailAddressOrEmpty]
    public string? EmailAddress { get; set; }
    public string? SenderIdentification { get; set; }
    public EEmailConfigurationType EmailConfigurationType { get; set; }
    public string? ConfigurationProps { get; set; }
    public EmailInServerTypeEnum InboxServerType { get; set; }
    public string? InboxServer { get; set; }
    public int InboxPort { get; set; }
    public string? InboxUser { get; set; }
    public string? InboxPassword { get; set; }
    public EmailSecureSocketOptionEnum InboxSecureSocketOption { get; set; }
    public bool InboxPasswordChanged { get; set; }
    public string? SMTPServer { get; set; }
    public int SMTPPort { get; set; }
    public string? SMTPUser { get; set; }
    public string? SMTPPassword { get; set; }
    public EmailSecureSocketOptionEnum SMTPSecureSocketOption { get; set; }
    public bool SMTPPasswordChanged { get; set; }
    public string? FooterText { get; set; }
    public string? FooterOrganization { get; set; }
    public Guid? DepartmentId { get; set; }

    /// <summary>
    /// Builds a fresh Email with no Id, passwords, footer fields or DateModified. Ports become
    /// strings, so InboxPort 993 gives InboxServerPort "993".
    /// </summary>
    public Email GetEmailDetailsWithoutPasswords()
    {
        return new Email
        {
            EmailAddress = this.EmailAddress,
            InboxServer = this.InboxServer,
            EmailConfigurationType = EmailConfigurationType,
            ConfigurationProps = this.ConfigurationProps,
            InboxServerPort = this.InboxPort.ToString(),
            InboxSecureSocketOption = this.InboxSecureSocketOption,
            InboxUser = this.InboxUser,
            SenderIdentification = this.SenderIdentification,
            SMTPServer = this.SMTPServer,
            SMTPServerPort = this.SMTPPort.ToString(),
            SMTPSecureSocketOption = this.SMTPSecureSocketOption,
            SMTPUser = this.SMTPUser,
            InboxServerType = InboxServerType,
            DepartmentId = DepartmentId
        };
    }

    /// <summary>
    /// Checks if entity should be deleted
    /// </summary>
    public bool ShouldDelete()
    {
        // True only for the MailServer type when all eight text fields are null or empty. Ports,
        // socket options, footer and department are ignored, so a MailServer form with only
        // FooterText filled still returns true.
        return EmailConfigurationType == EEmailConfigurationType.MailServer &&
               string.IsNullOrEmpty(EmailAddress) && string.IsNullOrEmpty(SenderIdentification) &&
                     string.IsNullOrEmpty(InboxServer) && string.IsNullOrEmpty(InboxUser) && string.IsNullOrEmpty(InboxPassword) &&
                     string.IsNullOrEmpty(SMTPServer) && string.IsNullOrEmpty(SMTPUser) && string.IsNullOrEmpty(SMTPPassword);
    }

    public void UpdateMailProperties(Email existing)
    {
        // Id must have a value, because Id.Value throws InvalidOperationException when it is null.
        // Passwords, the password-changed flags and the footer fields on the entity are left as
        // they were.
        existing.Id = Id.Value;
        existing.EmailConfigurationType = this.EmailConfigurationType;
        existing.ConfigurationProps = this.ConfigurationProps;
        existing.DateModified = DateTime.UtcNow;
        existing.EmailAddress = this.EmailAddress;
        existing.InboxServer = this.InboxServer;
        existing.InboxServerPort = this.InboxPort.ToString();
        existing.InboxSecureSocketOption = this.InboxSecureSocketOption;
        existing.InboxUser = this.InboxUser;
        existing.SenderIdentification = this.SenderIdentification;
        existing.SMTPServer = this.SMTPServer;
        existing.SMTPServerPort = this.SMTPPort.ToString();
        existing.SMTPSecureSocketOption = this.SMTPSecureSocketOption;
        existing.SMTPUser = this.SMTPUser;
        existing.InboxServerType = this.InboxServerType;
        existing.DepartmentId = DepartmentId;

    }
    /// <summary>
    /// Checks that each defined server is defined fully
    /// </summary>
    public bool IsValid()
    {
        // Each filled server needs a non-empty user and a port above zero, and a null or empty
        // server name skips its check. For example, SMTPServer set with SMTPUser "mail" and
        // SMTPPort 0 gives false, while both servers empty gives true.
        var result = true;
        if (InboxServer != null && InboxServer.Length > 0)
        {
            result = result && !string.IsNullOrEmpty(InboxUser) && InboxPort > 0;
        }
        if (SMTPServer != null && SMTPServer.Length > 0)
        {
            // Combining with result keeps a failed inbox check false even when the SMTP part
            // passes.
            result = result && !string.IsNullOrEmpty(SMTPUser) && SMTPPort > 0;
        }
        return result;
    }
}
