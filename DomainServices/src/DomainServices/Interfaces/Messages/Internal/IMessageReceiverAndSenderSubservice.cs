using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages.ReceiversAndSenders;
using Licensing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    internal interface IMessageReceiverAndSenderSubservice
    {
        /// <summary>
        /// Retrieves the collection of resources from the missionId predefined function.
        /// </summary>
        /// <param name="missionId">The Id of the mission.</param>
        /// <param name="onlineResourceIds">The collection of online resource Ids.</param>
        /// <returns>A collection of resources involved in the mission, including their status and kind.</returns>
        Task<IEnumerable<MessageResourceReceiverAndSenderContract>> GetResources(Guid missionId, List<Guid> onlineResourceIds);


        /// <summary>
        /// Retrieves the collection of organogram areas from the missionId predefined function.
        /// </summary>
        /// <param name="missionId">The Id of the mission.</param>
        /// <returns>A collection of organogram areas involved in the mission, including the organogram area kind.</returns>
        Task<IEnumerable<MessageOrganogramAreaReceiverAndSenderContract>> GetOrganogramAreas(Guid missionId);

        /// <summary>
        /// Retrieves the collection of mission statuses from selected resources and organogram areas.
        /// </summary>
        /// <param name="resources">A collection of resources involved in the mission.</param>
        /// <param name="organogramAreas">A collection of organogram areas involved in the mission.</param>
        /// <returns>A list of mission statuses derived from the resources and organogram areas.</returns>
        List<MessageMissionStatusReceiverAndSenderContract> GetMissionStatuses(IEnumerable<MessageResourceReceiverAndSenderContract> resources, IEnumerable<MessageOrganogramAreaReceiverAndSenderContract> organogramAreas);

        /// <summary>
        /// Retrieves the collection of message text senders and receivers from the missionId predefined function for the simulator.
        /// </summary>
        /// <param name="missionId">The Id of the mission.</param>
        /// <returns>A collection of message text senders and receivers for the specified mission.</returns>
        Task<IEnumerable<MessageTextReceiverAndSenderContract>> GetMessageTextSendersAndReceiversForSimulator(Guid missionId);

        /// <summary>
        /// Retrieves the collection of message text senders and receivers for templates from the missionId predefined function for the simulator.
        /// </summary>
        /// <param name="missionId">The Id of the mission.</param>
        /// <returns>A collection of message text senders and receivers for the specified mission.</returns>
        Task<IEnumerable<MessageTextReceiverAndSenderContract>> GetMessageTextSendersAndReceiversForSimulatorTemplate(Guid missionId);

        /// <summary>
        /// Determines whether the text of the received message should be displayed.
        /// </summary>
        /// <param name="missionId">The identifier of the mission.</param>
        /// <returns>An enumeration for the decision whether the message text of the sender and receiver should be displayed.</returns>
        Task<DisplayTextSenderReceiverResultEnum> ShouldDisplayReceiverText(Guid missionId);
    }
}
