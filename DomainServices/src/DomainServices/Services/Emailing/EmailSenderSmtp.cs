/*
 * Sends an already built MIME message over SMTP with MailKit. Each call opens its own connection,
 * using the server, port, socket security option and credentials from the outbox settings.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Administration.EmailDetails;
using DomainServices.Interfaces.Emailing;
using DomainServices.Interfaces.Messages;
using Emailing.Dto;
using Framework.DataAccess.DataContext.Repositories;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Pop3;
using MailKit.Net.Smtp;
using MailKit.Security;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using MimeKit;

namespace DomainServices.Services.Emailing
{
    public class EmailSenderSmtp : IEmailSender
    {
        public bool Send(EmailOutboxSettings settings, MimeMessage message)
        {
            using (var smtp = new SmtpClient())
            {
                smtp.Connect(settings.Server, settings.Port, settings.SecureSocketOption.GetAsSecureSocketOptions());
                smtp.Authenticate(settings.User, settings.Password);

                smtp.Send(message);
                smtp.Disconnect(true);

                // True is the only value returned. A failed connect, login or send leaves as an
                // exception instead, and the using block disposes the client in both cases.
                return true;
            }
        }
    }

}
