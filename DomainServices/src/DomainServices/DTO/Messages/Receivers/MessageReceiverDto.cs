/*
 * Base for the typed message receivers: holds the CC flag, settable only by subclasses, and makes
 * each map itself to an entity.
 */
using DomainModel.Common.Entities.Interfaces;

namespace DomainServices.Dto.Messages.Receivers
{

    public abstract class MessageReceiverDto
    {
        public bool IsCC { get; protected set; }

        protected MessageReceiverDto()
        {

        }

        public abstract TEntity ToEntity<TEntity>() where TEntity : class, IMessageReceiverEntity, new();
    }
}
