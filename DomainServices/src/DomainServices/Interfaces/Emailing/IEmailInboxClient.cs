/*
 * A disposable inbox client over message type T: set settings, connect, read and delete messages,
 * then finalize the deletion.
 */
using Emailing.Dto;

namespace DomainServices.Interfaces.Emailing
{
    public interface IEmailInboxClient<T> : IDisposable
    {
        void SetConnectionSettings(EmailInboxSettings settings);
        bool Connect();
        IEnumerable<T> GetMessages();
        void DeleteMessage(T message);
        void FinalizeMessagesDeletion();
    }
}
