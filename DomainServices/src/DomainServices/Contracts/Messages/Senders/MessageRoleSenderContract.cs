/*
 * Role sender reporting kind Role, carrying the id of the user logged into that role.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Messages.Senders
{
    public class MessageRoleSenderContract : MessageSenderContract
    {
        public Guid IdOfTheUserLoggedToRole { get; set; }

        public override MessageSenderKindEnum Type => MessageSenderKindEnum.Role;
    }
}
