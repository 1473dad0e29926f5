/*
 * Change event carrying message types along with the action chosen by the caller.
 */
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using System.Collections.Generic;

namespace DomainServices.Contracts.Messages.Types
{
    using DomainServices.Contracts.Administration.MessageTypes;

    public class MessageTypeChangeEvent : ChangeEventBase
    {
        public List<MessageTypeContract> Types { get; set; }

        public MessageTypeChangeEvent(ActionTypeEnum actionType, List<MessageTypeContract> types)
        {
            ActionType = actionType;
            Types = types;
        }

        /// <summary>
        /// This overload wraps the single type in a new list, so Types is a list on this path.
        /// </summary>
        public MessageTypeChangeEvent(ActionTypeEnum actionType, MessageTypeContract type)
        {
            ActionType = actionType;
            Types = new() { type };
        }
    }
}
