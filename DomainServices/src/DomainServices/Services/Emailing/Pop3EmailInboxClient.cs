/*
 * POP3 counterpart of the IMAP inbox client. It downloads the first messages by index and marks
 * handled ones for deletion by that index. POP3 applies deletions when the session quits, so the
 * finalize step has nothing to do.
 */
using System.Collections.Generic;
using DomainServices.Interfaces.Emailing;
using MailKit;
using MailKit.Net.Pop3;
using MimeKit;
using DomainServices.Contracts.Emailing;

namespace DomainServices.Services.Emailing;

public class Pop3EmailInboxClient : BaseInboxClient<Pop3Client>, IPop3EmailInboxClient
{
    public IEnumerable<MimeMessageWithIndex> GetMessages()
    {
        if (!IsConnected)
        {
            Connect();
        }

        if (!IsConnected == false)
        {
            // Reads the count once, so messages arriving later are left for a later run.
            int count = client.Count;
            if (count > 50)
            {
                count = 50; // To make message retrieval faster while being able to get transactions in near real-time we have to throttle the download.
            }

            for (int i = 0; i < count; i++)
            {
                var message = client.GetMessage(i);
                // Under POP3 the index is only valid within the session it was read in, so
                // DeleteMessage must run on the same connection.
                yield return new MimeMessageWithIndex(message, i);
            }
        }
    }

    public void DeleteMessage(MimeMessageWithIndex message)
    {
        if (!IsConnected)
        {
            Connect();
        }
        if (IsConnected == false)
        {
            return;
        }

        client.DeleteMessage(message.Index);
    }

    public void FinalizeMessagesDeletion()
    {
    }
}
