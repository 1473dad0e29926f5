/*
 * Asynchronously validates forwarding receivers for a Message in a mission, given quality-manager
 * and assistant flags; it returns only a Task.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageForwardingReceiverValidationSubservice
    {
        Task ValidateReceivers(Message messageToForward, Guid missionId, IEnumerable<ForwardMessageReceiverContract> receivers, bool isQualityManager, bool isAssistant);
    }
}
