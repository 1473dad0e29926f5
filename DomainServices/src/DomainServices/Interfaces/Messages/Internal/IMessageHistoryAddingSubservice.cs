/*
 * Contract for asynchronously adding message history for a message id and its operating user; the
 * three overloads take a MessageStatusEnum, a MessageViewStatusEnum, or both.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageHistoryAddingSubservice
    {
        Task Add(Guid messageId, MessageStatusEnum messageStatus, MessageViewStatusEnum messageViewStatus, MessageOperatingUserContract messageOperatingUser);

        Task Add(Guid messageId, MessageStatusEnum messageStatus, MessageOperatingUserContract messageOperatingUser);

        Task Add(Guid messageId, MessageViewStatusEnum messageViewStatus, MessageOperatingUserContract messageOperatingUser);
    }
}
