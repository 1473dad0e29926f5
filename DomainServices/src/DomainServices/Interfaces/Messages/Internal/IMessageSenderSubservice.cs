/*
 * Contract that builds a MessageSenderDto from a CreateMessageSenderDto and lists possible
 * IMessageSender entries for a mission, both for messages and for the simulator.
 */
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageSenderSubservice
    {
        Task<MessageSenderDto> CreateMessageSender(CreateMessageSenderDto createSenderDto);

        /// <summary>
        /// The department station id is nullable in both sender lookups.
        /// </summary>
        Task<IEnumerable<IMessageSender>> GetMessagePossibleSenders(Guid missionId, Guid? departmentStationId);

        Task<IEnumerable<IMessageSender>> GetSimulatorPossibleSenders(Guid missionId, Guid? departmentStationId);
    }
}
