/*
 * Internal contract that decides, as a bool, whether to create an information note for a message
 * and a note receiver.
 */
using DomainServices.Dto.Messages.Receivers;
using System;

namespace DomainServices.Interfaces.Messages.Internal
{
    internal interface IMessageInformationNoteValidationSubservice
    {
        bool ShouldCreateInformationNote(Guid idOfMessageForWhichNoteWillBeCreated, MessageReceiverDto noteReceiver);
    }
}
