/*
 * Decides whether an information note should be created for one receiver of a message, by asking
 * the operation context which messages were already created in the current operation. Receivers
 * that are not role receivers always get true. For a role receiver, three lookups run in order,
 * each matching the receiver's role and department. Any hit returns false, because that role and
 * department is already covered by an earlier note, by the message itself, or by being its sender.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal;
using System;

namespace DomainServices.Services.Messages.Internal;

internal class MessageInformationNoteValidationSubservice : IMessageInformationNoteValidationSubservice
{
    private readonly IMessageOperationContext messageOperationContext;

    public MessageInformationNoteValidationSubservice(IMessageOperationContext messageOperationContext)
    {
        this.messageOperationContext = messageOperationContext;
    }

    public bool ShouldCreateInformationNote(Guid idOfMessageForWhichNoteWillBeCreated, MessageReceiverDto noteReceiver)
    {
        // for role, we want to create an information note for each receiving unit element
        if (noteReceiver is RoleMessageReceiverDto roleReceiver)
        {
            // The first lookup looks for an InformationNote whose parent is this message and that
            // is addressed to the same role and department.
            var forSubordinatedUnitElement = messageOperationContext.IsMessageAlreadyCreated(new MessageOperationContextFilter
            {
                ParentMessageId = new MessageOperationContextFilterParameter<Guid?>(idOfMessageForWhichNoteWillBeCreated, true), // this is an information note
                ReceiverRoleId = new MessageOperationContextFilterParameter<Guid?>(roleReceiver.RoleId, true),
                ReceiverDepartmentStationId = new MessageOperationContextFilterParameter<Guid?>(roleReceiver.DepartmentId, true),
                MessageCategory = new MessageOperationContextFilterParameter<MessageCategoryEnum>(MessageCategoryEnum.InformationNote, true)
            });

            if (forSubordinatedUnitElement)
            {
                return false;
            }

            // now create for a direct receiving unit element
            var forUnitElement = messageOperationContext.IsMessageAlreadyCreated(new MessageOperationContextFilter
            {
                MessageId = new MessageOperationContextFilterParameter<Guid>(idOfMessageForWhichNoteWillBeCreated, true),
                ReceiverRoleId = new MessageOperationContextFilterParameter<Guid?>(roleReceiver.RoleId, true),
                ReceiverDepartmentStationId = new MessageOperationContextFilterParameter<Guid?>(roleReceiver.DepartmentId, true)
            });

            if (forUnitElement)
            {
                return false;
            }

            // and finally for the sender role
            var forSelf = messageOperationContext.IsMessageAlreadyCreated(new MessageOperationContextFilter
            {
                MessageId = new MessageOperationContextFilterParameter<Guid>(idOfMessageForWhichNoteWillBeCreated, true),
                SenderRoleId = new MessageOperationContextFilterParameter<Guid?>(roleReceiver.RoleId, true),
                SenderDepartmentStationId = new MessageOperationContextFilterParameter<Guid?>(roleReceiver.DepartmentId, true)
            });

            if (forSelf)
            {
                return false;
            }
        }

        // Reached by non-role receivers, and by role receivers for whom none of the three lookups
        // found a message.
        return true;
    }
}
