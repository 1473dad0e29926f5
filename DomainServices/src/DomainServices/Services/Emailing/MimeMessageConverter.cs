/*
 * Turns an incoming MimeMessage into an AddExternalMessageContract. Messages without a mailbox
 * sender are not converted. Attachments are extracted and decoded to bytes. Those whose extension
 * is on the blocked list are kept but emptied. The text is the subject followed by the plain-text
 * body, or the HTML body when no plain text exists.
 */
using Common.Enums;
using Common.Logging;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Administration.BlockedFileExtensions;
using DomainServices.Interfaces.Emailing;
using MimeKit;
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Emailing;

public class MimeMessageConverter : IMimeMessageConverter
{
    private readonly IPriorityConverter priorityConverter;
    private readonly ILogger logger;
    private readonly IBlockedFileExtensionService blockedFileExtensionService;

    public MimeMessageConverter(IPriorityConverter priorityConverter, ILogger logger, IBlockedFileExtensionService blockedFileExtensionService)
    {
        this.priorityConverter = priorityConverter;
        this.logger = logger;
        this.blockedFileExtensionService = blockedFileExtensionService;
    }

    public async Task<AddExternalMessageContract> ConvertToAddExternalMessageContract(MimeMessage message, string receiver)
    {
        // Returns null when From holds no mailbox address, for example when it only holds groups.
        if (message.From.OfType<MailboxAddress>().Any())
        {
            var externalAttachments = new List<FormFileContract>();
            var validAttachments = new List<FormFileContract>();
            // Any failure while reading attachments or the blocked list is logged and passed on, so
            // the message is not converted without its attachments and stays in the mailbox.
            try
            {
                externalAttachments = await GetAttachments(message);
                var blockedExtensions = await blockedFileExtensionService.GetAll();
                foreach (var externalAttachment in externalAttachments)
                {
                    // Compares the extension without its dot and ignoring case, so "file.EXE"
                    // matches an entry "exe".
                    if (blockedExtensions.Any(x => string.Equals(x.Extension, Path.GetExtension(externalAttachment.FileName)?.Replace(".", string.Empty), StringComparison.OrdinalIgnoreCase)))
                    {
                        // Blocked files stay in the list, so the file name still arrives, but with
                        // zero bytes of content.
                        externalAttachment.Data = Array.Empty<byte>();
                        logger.Info("Attachment " +externalAttachment.FileName +" is blocked and got set to 0 bytes");
                    }
                    validAttachments.Add(externalAttachment);
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                throw;
            }
            var contract = new AddExternalMessageContract
            {
                Text = GetText(message).Trim(),
                Sender = message.From.OfType<MailboxAddress>().Single().Address.Trim(),
                Receiver = receiver,
                CCReceivers = message.Cc.OfType<MailboxAddress>().Select(x => x.Address.Trim()),
                Priority = priorityConverter.ConvertToMessagePriority(message.Importance),
                Attachments = validAttachments,
                Metadata = MessageMetadataContract.FromExternalMessage(message)
            };

            return contract;
        }

        return null;
    }

    private string GetText(MimeMessage message)
    {
        if (!string.IsNullOrWhiteSpace(message.TextBody))
        {
            return message.Subject + "\n" + message.TextBody;
        }

        return message.Subject + "\n" + message.HtmlBody;
    }

    private async Task<List<FormFileContract>> GetAttachments(MimeMessage message)
    {
        var result = new List<FormFileContract>();
        foreach (var entity in message.Attachments)
        {
            string fileName;
            string mimeContentType;

            using (var stream = new MemoryStream())
            {
                // An attached e-mail is serialized whole. When it has no file name, it gets a
                // default name and a generic binary content type.
                if (entity is MessagePart rfc822)
                {
                    fileName = entity.ContentDisposition?.FileName;
                    mimeContentType = rfc822.ContentType.MimeType;
           
                    if (string.IsNullOrEmpty(fileName))
                    {
                        fileName = "attached-message.eml";
                        mimeContentType = "application/octet-stream";

                    }
                    await rfc822.Message.WriteToAsync(stream);
                }
                else
                {
                    // Every attachment that is not a message part is handled as a MimePart.
                    var part = (MimePart)entity;

                    fileName = part.FileName;
                    mimeContentType = part.ContentType.MimeType;

                    // Note: it's possible that this part is encoded, so don't forget to decode it.
                    await part.Content.DecodeToAsync(stream);
                }

                stream.Position = 0;
                result.Add(new FormFileContract
                {
                    FileName = fileName,
                    ContentType = mimeContentType,
                    Data = stream.ToArray()
                });
            }
        }

        return result;
    }

}
