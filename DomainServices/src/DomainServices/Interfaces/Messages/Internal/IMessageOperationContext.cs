using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainServices.Contracts.Messages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    /// <summary>
    /// Collects message changes so they can be published together; disposing it ends the
    /// collection.
    /// </summary>
    public interface IMessageOperationContext : IDisposable
    {
        /// <summary>
        /// Add item to the list of unsaved changes
        /// </summary>
        void Add(IMissionMessageChangeInfoEvent item);

        /// <summary>
        /// Add information about changed map properties to the list of unsaved changes to create a map related event later.
        /// </summary>
        Task Add(Guid messageId, string mapAddress, double? mapLongitude, double? mapLatitude);

        /// <summary>
        /// Add an <see cref="ActionTypeEnum"/> of the user to the list of unsaved changes to create a map related event later.
        /// </summary>        
        Task Add(Guid messageId, ActionTypeEnum actionType, MessageChangeTypeEnum? messageChangeType = null);

        /// <summary>
        /// Add generic user actions of a message to the context.
        /// </summary>        
        Task Add<T>(Guid messageId, MessageChangeTypeEnum messageChangeType, T newValue);

        /// <summary>
        /// Add generic user actions of a message to the context.
        /// </summary>        
        Task Add<T>(IEnumerable<Guid> messageIds, MessageChangeTypeEnum messageChangeType, T newValue);

        /// <summary>
        /// Returns true, when the map event is already created
        /// </summary>        
        public bool IsMessageAlreadyCreated(MessageOperationContextFilter filter);
    }
}
