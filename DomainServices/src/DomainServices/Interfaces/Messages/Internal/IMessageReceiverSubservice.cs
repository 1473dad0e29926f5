/*
 * Contract that builds MessageReceiverDto entries from a CreateMessageReceiversDto and lists
 * possible IMessageReceiver targets per mission for messages, forwarding, CRM tasks, victim
 * reports, the simulator and video documentation.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageReceiverSubservice
    {
        Task<IEnumerable<MessageReceiverDto>> CreateMatchingMessageReceivers(CreateMessageReceiversDto createReceiversDto);

        /// <summary>
        /// The department id is nullable, and the receiver type filter defaults to null when
        /// omitted.
        /// </summary>
        Task<IEnumerable<IMessageReceiver>> GetMessagePossibleReceivers(Guid missionId, Guid? currentUserDepartmentId, MessageReceiverTypeFilter? filter = null);

        /// <summary>
        /// Unlike the other lookups, this one also takes the id of the message being forwarded and
        /// the caller's quality-manager and assistant flags.
        /// </summary>
        Task<IEnumerable<IMessageReceiver>> GetMessagePossibleForwardReceivers(Guid messageId, Guid missionId, Guid? currentUserDepartmentId, bool isQualityManager, bool isAssistant);

        Task<IEnumerable<IMessageReceiver>> GetCrmTaskPossibleReceivers(Guid missionId, Guid? currentUserDepartmentId);

        Task<IEnumerable<IMessageReceiver>> GetCrmTaskPossibleForwardReceivers(Guid missionId, Guid? currentUserDepartmentId);

        Task<IEnumerable<IMessageReceiver>> GetVictimReportPossibleReceivers(Guid missionId, Guid? currentUserDepartmentId);

        Task<IEnumerable<IMessageReceiver>> GetSimulatorPossibleReceivers(Guid missionId, Guid? currentUserDepartmentId);

        Task<IEnumerable<IMessageReceiver>> GetVideodokumentationPossibleReceivers(Guid missionId, Guid? currentUserDepartmentId);
    }
}
