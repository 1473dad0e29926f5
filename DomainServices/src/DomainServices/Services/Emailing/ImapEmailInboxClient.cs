/*
 * Reads unread, undeleted messages from an IMAP inbox, flags handled ones for deletion and then
 * expunges them. The expected order is to enumerate GetMessages, call DeleteMessage for each
 * processed message, and finish with FinalizeMessagesDeletion. Every method reopens the inbox
 * read-write on the client from the base class.
 */
using System.Collections.Generic;
using DomainServices.Contracts.Emailing;
using DomainServices.Interfaces.Emailing;
using MailKit;
using MailKit.Search;
using MailKit.Net.Imap;
using MimeKit;

namespace DomainServices.Services.Emailing;

public class ImapEmailInboxClient : BaseInboxClient<ImapClient>, IImapEmailInboxClient
{
    /// <summary>
    /// Works as an iterator, so connecting and searching happen only once the caller starts
    /// enumerating. If connecting fails, it yields nothing.
    /// </summary>
    public IEnumerable<MimeMessageWithUniqueId> GetMessages()
    {
        if (!IsConnected)
        {
            Connect();
        }

        if (!IsConnected == false)
        {
            var inbox = client.Inbox;
            inbox.Open(FolderAccess.ReadWrite);
            // Messages already flagged Seen or Deleted drop out of this search, including those
            // marked by DeleteMessage but not yet expunged.
            IEnumerable<UniqueId> messageIds = inbox.Search(SearchQuery.NotSeen.And(SearchQuery.NotDeleted));
            foreach (UniqueId messageId in messageIds)
            {
                var mimeMessage = inbox.GetMessage(messageId);
                yield return new MimeMessageWithUniqueId(mimeMessage, messageId);
            }
        }
    }

    public void DeleteMessage(MimeMessageWithUniqueId message)
    {
        if (!IsConnected)
        {
            Connect();
        }
        if (IsConnected == false)
        {
            return;
        }
        var mailFolder = client.Inbox;
        mailFolder.Open(FolderAccess.ReadWrite);
        // Setting Seen as well as Deleted keeps the message out of later searches even if the
        // expunge never runs.
        mailFolder.AddFlags(message.UniqueId, MessageFlags.Deleted, silent: true);
        mailFolder.AddFlags(message.UniqueId, MessageFlags.Seen, silent: true);
    }

    /// <summary>
    /// Unlike the other methods, this one does not connect, so it only expunges on a connection
    /// that is already open.
    /// </summary>
    public void FinalizeMessagesDeletion()
    {
        if (IsConnected == false)
        {
            return;
        }
        var mailFolder = client.Inbox;
        mailFolder.Open(FolderAccess.ReadWrite);
        mailFolder.Expunge();
    }
}
