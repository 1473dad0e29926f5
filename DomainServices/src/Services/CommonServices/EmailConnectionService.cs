/*
 * Tests mail server settings and reports the outcome as a success flag plus a translation key. An
 * inbox test picks the POP3 or IMAP client by server type, loads the settings into that injected
 * client and runs its Connect through a shared helper that maps exceptions to message keys. The
 * client is disposed afterwards. The outbox test builds SMTP settings and sends a short message
 * from the given address to itself.
 */
using Common.Enums;

using DomainServices.Dto.Common;
using DomainServices.Exceptions.EmailingExceptions;
using DomainServices.Interfaces.Emailing;

using Emailing.Dto;

using MimeKit;
using EmailOutboxSettings = Emailing.Dto.EmailOutboxSettings;
using Interfaces.CommonServices;

namespace Services.CommonServices;

public class EmailConnectionService : IEmailConnectionService
{
    private readonly IImapEmailInboxClient imapEmailInboxClient;
    private readonly IPop3EmailInboxClient pop3EmailInboxClient;
    private IEmailSender emailSender;
    private readonly Common.Logging.ILogger logger;

    public EmailConnectionService(
        IImapEmailInboxClient imapEmailInboxClient, 
        IPop3EmailInboxClient pop3EmailInboxClient,
        IEmailSender emailSender,
        Common.Logging.ILogger logger) {

        this.imapEmailInboxClient = imapEmailInboxClient;
        this.pop3EmailInboxClient = pop3EmailInboxClient;
        this.emailSender = emailSender;
        this.logger = logger;
    }

    public TestConnectionResultDto TestInboxConnection(TestConnectionInboxSettingsDto settings)
    {
        // Any server type other than POP3 is tested over IMAP.
        return settings.EmailInboxServerType == EmailInServerTypeEnum.POP3
                    ? TestPop3Connection(settings)
                    : TestImapConnection(settings);
    }

	public TestConnectionResultDto TestOutboxConnection(TestConnectionOutboxSettingsDto settings)
    {
        var result = new TestConnectionResultDto();

		// The mailbox address also serves as the sender identification.
		var smtpSettings = new EmailOutboxSettings
        {
            Server = settings.Server,
            EmailAddress = settings.EmailAddress,
            SenderIdentification = settings.EmailAddress,
            SecureSocketOption = settings.SecureSocketOption,
            Password = settings.Password,
            User = settings.User,
            Port = settings.Port
        };

        try
        {
            var msg = new MimeMessage();
            // MailboxAddress.Parse throws on a malformed address, which lands in the catch below
            // and is reported as a failed connection.
            msg.From.Add(MailboxAddress.Parse(settings.EmailAddress));
            msg.To.Add(MailboxAddress.Parse(settings.EmailAddress));
            msg.Subject = "CommandX connection test";
            msg.Body = new TextPart(MimeKit.Text.TextFormat.Plain) { Text = "CommandX connection test" };

            // A false return from the sender and any exception both produce the same failure key.
            if (emailSender.Send(smtpSettings, msg))
            {
                SetConnectionResultProperties(result, true, "TestConnection_Success");
            }
            else
            {
                SetConnectionResultProperties(result, false, "TestConnection_ConnectionFailed");
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex);
            SetConnectionResultProperties(result, false, "TestConnection_ConnectionFailed");
        }

        return result;
    }

    private TestConnectionResultDto TestPop3Connection(TestConnectionInboxSettingsDto settings)
    {
        try
        {
			pop3EmailInboxClient.SetConnectionSettings(new EmailInboxSettings
			{
                ServerType = EmailInServerTypeEnum.POP3,
                Server = settings.Server,
                Port = settings.Port,
				SecureSocketOption = settings.SecureSocketOption,
                User = settings.User,
				Password = settings.Password
			});
			
			return TestConnectionInbox(pop3EmailInboxClient.Connect);
        }
		finally
        {
            // The injected client is disposed after every test, whether Connect succeeded,
            // returned false or threw.
            pop3EmailInboxClient.Dispose();
        }
    }

    private TestConnectionResultDto TestImapConnection(TestConnectionInboxSettingsDto settings)
    {
        try
        {
			imapEmailInboxClient.SetConnectionSettings(new EmailInboxSettings
			{
                ServerType = EmailInServerTypeEnum.IMAP,
                Server = settings.Server,
                Port = settings.Port,
				SecureSocketOption = settings.SecureSocketOption,
				User = settings.User,
				Password = settings.Password
			});
			
			return TestConnectionInbox(imapEmailInboxClient.Connect);
		}
		finally
        {
            imapEmailInboxClient.Dispose();
        }
    }

    /// <summary>
    /// Turns the connect delegate's outcome into a result. True gives TestConnection_Success, and
    /// false or an unrecognised exception gives TestConnection_ConnectionFailed. The two email
    /// exceptions get their own keys, and their catch clauses must stay ahead of the general one.
    /// </summary>
    private TestConnectionResultDto TestConnectionInbox(Func<bool> testConnection)
    {
        var result = new TestConnectionResultDto();

        try
        {
            if (testConnection())
            {
                SetConnectionResultProperties(result, true, "TestConnection_Success");
            }
            else
            {
                SetConnectionResultProperties(result, false, "TestConnection_ConnectionFailed");
            }
        }
        catch (EmailInvalidCredentialsException ex)
        {
            logger.Error(ex);
            SetConnectionResultProperties(result, false, "TestConnection_InvalidCredentials");
        }
        catch (EmailCannotConnectException ex)
        {
            logger.Error(ex);
            SetConnectionResultProperties(result, false, "TestConnection_CannotConnect");
        }
        catch (Exception ex)
        {
            logger.Error(ex);
            SetConnectionResultProperties(result, false, "TestConnection_ConnectionFailed");
        }

        return result;
    }

    /// <summary>
    /// Changes the passed object's properties; in only stops the reference itself from being
    /// reassigned.
    /// </summary>
    private void SetConnectionResultProperties(in TestConnectionResultDto resultDto, bool result, string messageTranslationKey)
    {
        resultDto.Success = result;
        resultDto.MessageTranslationKey = messageTranslationKey;
    }
}
