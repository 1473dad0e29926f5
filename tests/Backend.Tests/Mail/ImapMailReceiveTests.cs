using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Backend.Tests.Proxy;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.BlockedFileExtensions;
using DomainServices.Interfaces.Administration.BlockedFileExtensions;
using Common.Enums;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Emailing;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Services.Emailing;
using Emailing.Dto;
using Framework.DataAccess.DataContext.Repositories;
using MailKit;
using MiviZo.Services.Mail.Exchange;
using MiviZo.Services.Mail.Exchange.Models;
using MailKit.Net.Imap;
using MailKit.Security;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MimeKit;
using Moq;

namespace Backend.Tests.Mail;

/// <summary>
/// Debian's dovecot (package dovecot-imapd) on 127.0.0.1 with a throwaway configuration, one mailbox
/// and plain-text logins; stopped and removed on dispose.
/// </summary>
public sealed class DovecotServer : IDisposable
{
    private readonly string directory = Path.Combine(Path.GetTempPath(), "dovecot-" + Guid.NewGuid().ToString("N"));
    private readonly Process process;

    public const string User = "inbox@test.local";
    public const string Password = "inbox-secret";
    public int Port { get; }

    public DovecotServer()
    {
        if (!File.Exists("/usr/sbin/dovecot"))
            throw new InvalidOperationException("dovecot is not installed: apt-get install -y dovecot-imapd");
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        Directory.CreateDirectory(Path.Combine(directory, "run"));
        var mail = Directory.CreateDirectory(Path.Combine(directory, "mail"));
        // Root may not read mail as uid 0: the mail is then kept as nobody in a world-writable folder.
        var root = Environment.UserName == "root";
        if (root)
            mail.UnixFileMode = (UnixFileMode)0b1_111_111_111;
        File.WriteAllText(Path.Combine(directory, "users"), $"{User}:{{PLAIN}}{Password}\n");
        File.WriteAllText(Path.Combine(directory, "dovecot.conf"), $$"""
            base_dir = {{directory}}/run
            log_path = {{directory}}/log
            protocols = imap
            listen = 127.0.0.1
            ssl = no
            disable_plaintext_auth = no
            mail_location = maildir:{{directory}}/mail/%u
            passdb {
              driver = passwd-file
              args = {{directory}}/users
            }
            userdb {
              driver = static
              args = uid={{(root ? "nobody" : Environment.UserName)}} gid={{(root ? "nogroup" : Environment.UserName)}} home={{directory}}/mail/%u
            }
            service imap-login {
              inet_listener imap {
                address = 127.0.0.1
                port = {{Port}}
              }
              inet_listener imaps {
                port = 0
              }
            }
            service anvil {
              chroot =
            }
            """);

        process = Process.Start(new ProcessStartInfo("/usr/sbin/dovecot", ["-F", "-c", Path.Combine(directory, "dovecot.conf")]))!;
        for (var i = 0; i < 100; i++)
        {
            try { using var probe = new TcpClient("127.0.0.1", Port); return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        throw new InvalidOperationException("dovecot does not listen: " + File.ReadAllText(Path.Combine(directory, "log")));
    }

    public ImapClient Connect()
    {
        var client = new ImapClient();
        client.Connect("127.0.0.1", Port, SecureSocketOptions.None);
        client.Authenticate(User, Password);
        client.Inbox.Open(FolderAccess.ReadWrite);
        return client;
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
        Directory.Delete(directory, true);
    }
}

[Collection(ServerCollection.Name)]
public class ImapMailReceiveTests(ServerFixture server) : IDisposable
{
    private readonly DovecotServer dovecot = new();

    private EmailInboxSettings Inbox() => new()
    {
        Server = "127.0.0.1",
        Port = dovecot.Port,
        SecureSocketOption = EmailSecureSocketOptionEnum.None,
        User = DovecotServer.User,
        Password = DovecotServer.Password,
        ServerType = EmailInServerTypeEnum.IMAP,
    };

    private static MimeMessage Mail(string messageId, string text, params string[] cc)
    {
        var mail = new MimeMessage { MessageId = messageId, Subject = "Report", Body = new TextPart("plain") { Text = text } };
        mail.From.Add(new MailboxAddress("Alice", "alice@example.org"));
        mail.To.Add(new MailboxAddress("Inbox", DovecotServer.User));
        foreach (var address in cc)
            mail.Cc.Add(MailboxAddress.Parse(address));
        return mail;
    }

    // The message keeps the Message-Id header as the mail carries it, in angle brackets.
    private Task<List<Message>> StoredMessages(string messageId) =>
        server.InSite(services => services.GetRequiredService<IRepository<Message>>()
            .GetMany(m => m.ExternalId == "<" + messageId + ">").Include(m => m.Sender).ToListAsync());

    [Fact]
    public async Task Unseen_mail_becomes_an_external_message_and_leaves_the_mailbox()
    {
        var messageId = Guid.NewGuid().ToString("N") + "@example.org";
        using (var client = dovecot.Connect())
            client.Inbox.Append(new AppendRequest(Mail(messageId, "Smoke over the harbour")));

        await server.InSite(async services =>
        {
            await services.GetRequiredService<IEmailAgentMailServer>().Receive(Inbox(), null);
            return true;
        });

        var message = Assert.Single(await StoredMessages(messageId));
        Assert.Equal("Report\nSmoke over the harbour", message.Text);
        Assert.Equal(MessageCategoryEnum.ExternalMessage, message.Category);
        Assert.Equal("alice@example.org", message.Sender.Text);
        using (var client = dovecot.Connect())
            Assert.Equal(0, client.Inbox.Count);
    }

    [Fact]
    public async Task Each_cc_receiver_gets_a_copy_in_the_message_group()
    {
        var messageId = Guid.NewGuid().ToString("N") + "@example.org";
        using (var client = dovecot.Connect())
            client.Inbox.Append(new AppendRequest(Mail(messageId, "Road closed", "bob@example.org")));

        await server.InSite(async services =>
        {
            await services.GetRequiredService<IEmailAgentMailServer>().Receive(Inbox(), null);
            return true;
        });

        var messages = await StoredMessages(messageId);
        Assert.Equal(2, messages.Count);
        Assert.Single(messages.Select(m => m.MessageGroupKey).Distinct());
        var copy = Assert.Single(messages, m => m.ParentMessageId != null);
        Assert.Equal(messages.Single(m => m.ParentMessageId == null).Id, copy.ParentMessageId);
    }

    public void Dispose() => dovecot.Dispose();
}

public class MimeMessageConverterTests
{
    [Fact]
    public async Task An_attachment_of_a_blocked_type_is_emptied_whatever_the_letter_case()
    {
        var blocked = new Mock<IBlockedFileExtensionService>();
        blocked.Setup(b => b.GetAll()).ReturnsAsync([new BlockedFileExtensionContract(Guid.NewGuid(), "exe")]);
        var body = new BodyBuilder { TextBody = "Setup attached" };
        body.Attachments.Add("setup.EXE", new byte[] { 1, 2, 3 });
        body.Attachments.Add("notes.txt", "Hi"u8.ToArray());
        var mail = new MimeMessage { Subject = "Report", Body = body.ToMessageBody() };
        mail.From.Add(new MailboxAddress("Alice", "alice@example.org"));

        var contract = await new MimeMessageConverter(new PriorityConverter(), Mock.Of<Common.Logging.ILogger>(), blocked.Object)
            .ConvertToAddExternalMessageContract(mail, DovecotServer.User);

        Assert.Equal([("setup.EXE", 0), ("notes.txt", 2)], contract.Attachments.Select(a => (a.FileName, a.Data.Length)));
    }

    [Fact]
    public async Task Mail_is_not_converted_without_its_attachments_when_the_blocked_list_fails_to_load()
    {
        var blocked = new Mock<IBlockedFileExtensionService>();
        blocked.Setup(b => b.GetAll()).ThrowsAsync(new TimeoutException());
        var body = new BodyBuilder { TextBody = "Plan attached" };
        body.Attachments.Add("plan.txt", "Hi"u8.ToArray());
        var mail = new MimeMessage { Subject = "Report", Body = body.ToMessageBody() };
        mail.From.Add(new MailboxAddress("Alice", "alice@example.org"));

        await Assert.ThrowsAsync<TimeoutException>(() => new MimeMessageConverter(new PriorityConverter(), Mock.Of<Common.Logging.ILogger>(), blocked.Object)
            .ConvertToAddExternalMessageContract(mail, DovecotServer.User));
    }
}

public class ExchangeEmailReceiverTests
{
    [Fact]
    public async Task Mail_stays_in_the_postbox_when_the_blocked_list_fails_to_load()
    {
        var exchange = new Mock<ICxExchangeService>();
        exchange.Setup(e => e.Connect(It.IsAny<EwsOAuthSettings>(), DovecotServer.User)).ReturnsAsync(true);
        exchange.Setup(e => e.ReceiveEmail()).ReturnsAsync([new EwsMail
        {
            Id = "mail-1", Subject = "Report", Body = "Plan attached", Sender = "alice@example.org",
            Attachments = [new EwsMailAttachment { FileName = "plan.txt", ContentType = "text/plain", Data = "Hi"u8.ToArray() }],
        }]);
        var blocked = new Mock<IBlockedFileExtensionService>();
        blocked.Setup(b => b.GetAll()).ThrowsAsync(new TimeoutException());
        var externalMessages = new Mock<IExternalMessageSubservice>();

        await new ExchangeEmailReceiver(exchange.Object, externalMessages.Object, Mock.Of<IMessageProcessingService>(), Mock.Of<IMessageIdService>(),
                Mock.Of<IRepository<Message>>(), blocked.Object, Mock.Of<Common.Logging.ILogger>())
            .Receive(new EwsOAuthSettings(), DovecotServer.User, null);

        externalMessages.Verify(s => s.AddExternalMessage(It.IsAny<AddExternalMessageContract>()), Times.Never);
        exchange.Verify(e => e.DeleteEmail(It.IsAny<string>()), Times.Never);
    }
}
