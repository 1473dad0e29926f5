using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.EmailDetails;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Emailing;
using DomainServices.Interfaces.Messages.Internal;
using Enums;
using Framework.DataAccess.DataContext;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MimeKit;
using MiviZo.Controllers.Admin;
using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.Controllers;
using static Common.Consts;

namespace Backend.Tests.Mail;

/// <summary>
/// Debian's aiosmtpd (package python3-aiosmtpd) on 127.0.0.1 with one login over plain SMTP; it keeps each mail it
/// takes in a throwaway maildir (with the envelope's recipients in X-RcptTo). Stopped and removed on dispose.
/// </summary>
public sealed class AiosmtpdServer : IDisposable
{
    private const string Script = """
        import sys, time
        from aiosmtpd.controller import Controller
        from aiosmtpd.handlers import Mailbox
        from aiosmtpd.smtp import AuthResult
        Controller(Mailbox(sys.argv[1]), hostname='127.0.0.1', port=int(sys.argv[2]), auth_require_tls=False,
                   authenticator=lambda server, session, envelope, mechanism, data:
                       AuthResult(success=(data.login, data.password) == (sys.argv[3].encode(), sys.argv[4].encode()))).start()
        time.sleep(1e9)
        """;

    private readonly string directory = Path.Combine(Path.GetTempPath(), "aiosmtpd-" + Guid.NewGuid().ToString("N"));
    private readonly Process process;

    public const string User = "dispatch";
    public const string Password = "smtp-secret";
    public int Port { get; }

    public AiosmtpdServer()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        process = Process.Start(new ProcessStartInfo("/usr/bin/python3", ["-c", Script, directory, Port.ToString(), User, Password]) { RedirectStandardError = true })!;
        for (var i = 0; i < 100 && !process.HasExited; i++)
        {
            try { using var probe = new TcpClient("127.0.0.1", Port); return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        throw new InvalidOperationException("aiosmtpd does not listen (apt-get install -y python3-aiosmtpd): " + (process.HasExited ? process.StandardError.ReadToEnd() : ""));
    }

    public List<MimeMessage> Received() => Directory.GetFiles(Path.Combine(directory, "new")).Select(f => MimeMessage.Load(f)).ToList();

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
        if (Directory.Exists(directory))
            Directory.Delete(directory, true);
    }
}

[Collection(RestApiHostCollection.Name)]
public class SmtpMailSendTests(RestApiHostFixture host) : IDisposable
{
    private readonly AiosmtpdServer smtp = new();

    [Fact]
    public async Task Messages_to_email_receivers_are_queued_and_the_agent_sends_them_with_their_attachment()
    {
        using var scope = await host.NewSignedInRequest();
        var services = scope.ServiceProvider;
        var email = ActivatorUtilities.CreateInstance<EmailController>(services);
        var settings = (AddOperationResultContract)((OkObjectResult)await email.Post(new EmailFormInputContract
        {
            EmailAddress = "dispatch@example.org", SenderIdentification = "Dispatch", EmailConfigurationType = EEmailConfigurationType.MailServer,
            SMTPServer = "127.0.0.1", SMTPPort = smtp.Port, SMTPUser = AiosmtpdServer.User, SMTPPassword = AiosmtpdServer.Password,
            SMTPPasswordChanged = true, SMTPSecureSocketOption = EmailSecureSocketOptionEnum.None,
        })).Value;
        var context = services.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        context.Mission.Add(mission);
        await context.SaveChangesAsync();

        var logic = ActivatorUtilities.CreateInstance<LogicController>(services);
        var ids = new List<Guid>();
        foreach (var receiver in new[] { "alice@example.org", "bob@example.org" })
        {
            var added = (await logic.AddUpdateMessage(new MessageLogicRestApiContract
            {
                ExternalId = "MSG-" + Guid.NewGuid().ToString("N"), Date = DateTime.UtcNow, Text = "Road closed, to " + receiver, SenderName = "Control room", ReceiverName = receiver,
                MessageStatus = RestApiMessageStatusEnum.Unread, MessageTypeName = "E-mail note", MessageTypeRestApiContract = new() { Name = "E-mail note" },
            }, mission.Id, null)).Value;
            Assert.True(added.Success, added.Message);
            ids.Add(added.Id!.Value);
        }
        var attached = await ActivatorUtilities.CreateInstance<MessageAttachmentController>(services).Add(new MessageAttachmentRestApiContract
        {
            Name = "report.txt", AttachmentType = RestApiMessageAttachmentTypeEnum.Text, Content = "Two lanes blocked"u8.ToArray(),
        }, ids[0], null);
        Assert.True(attached.Success, attached.Message);
        var stored = () => context.Messages.AsNoTracking().Where(m => ids.Contains(m.Id)).ToListAsync();
        Assert.All(await stored(), m => Assert.Equal((MessageTransportWayEnum.Email, MessageStatusEnum.ToSend, (DateTime?)null), (m.TransportWay, m.Status, m.DateSent)));

        // What EmailAgentJob does for each site behind its licence check.
        foreach (var message in (await services.GetRequiredService<IMessageToSendViaEmailQueryingService>().GetMessagesToSendViaEmail()).Where(m => ids.Contains(m.Id)))
            await services.GetRequiredService<IEmailMessageSender>().Send(message, await services.GetRequiredService<IEmailSettingsResolver>().GetSettingsAsync(message));

        var mails = smtp.Received().ToDictionary(m => m.Headers["X-RcptTo"]);
        Assert.Equal(["alice@example.org", "bob@example.org"], mails.Keys.Order());
        Assert.Contains("Road closed, to alice@example.org", mails["alice@example.org"].TextBody);
        Assert.Equal("Two lanes blocked", ((TextPart)Assert.Single(mails["alice@example.org"].Attachments)).Text);
        Assert.Empty(mails["bob@example.org"].Attachments);
        Assert.All(await stored(), m => Assert.Equal(MessageStatusEnum.Sent, m.Status));
        await email.Delete(settings.Id!.Value);
    }

    public void Dispose() => smtp.Dispose();
}
