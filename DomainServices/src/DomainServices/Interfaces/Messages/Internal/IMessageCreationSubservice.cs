/*
 * Contract that creates a message from a MessageDto under the given MessageCategoryEnum and
 * returns a Guid.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageCreationSubservice
    {
        Task<Guid> CreateMessage(MessageCategoryEnum messageCategory, MessageDto messageDto);
    }
}
