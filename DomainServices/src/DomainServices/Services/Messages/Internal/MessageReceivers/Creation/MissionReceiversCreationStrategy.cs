/*
 * Builds the receiver for a message addressed to a whole mission. The request must carry a mission
 * ID and pass the DoesMatch check. The mission's name is then fetched from the multi-mission
 * service and becomes the text of a single mission receiver that keeps the request's IsCC flag.
 */
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using System.Diagnostics.CodeAnalysis;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Creation
{
    internal class MissionReceiversCreationStrategy : BaseMessageReceiverCreationStrategy
    {
        /// <inheritdoc/>
        public override async Task<IEnumerable<MessageReceiverDto>> CreateMessageReceivers(CreateMessageReceiversDto createReceiversDto)
        {
            ArgumentNullException.ThrowIfNull(createReceiversDto, nameof(createReceiversDto));
            // Checked before DoesMatch so that the later MissionId.Value reads cannot fail. A
            // missing ID throws ArgumentNullException with the parameter path as its name.
            ArgumentNullException.ThrowIfNull(createReceiversDto.MissionId, $"{nameof(createReceiversDto)}.{nameof(createReceiversDto.MissionId)}");

            if (!DoesMatch(createReceiversDto))
            {
                throw new ArgumentException(
                    $"Provided input information is not valid for message receviers creation strategy of type '{this.GetType().Name}'.)",
                    nameof(createReceiversDto));
            }

            // The mission name comes from the multi-mission service, since this strategy holds no
            // repository of its own.
            string missionText = await this.multiMissionService.GetMissionName(createReceiversDto.MissionId.Value);

            return [new MissionMessageReceiverDto
                {
                    MissionId = createReceiversDto.MissionId.Value,
                    Text = missionText,
                    IsCC = createReceiversDto.IsCC
                }
            ];
        }

        public MissionReceiversCreationStrategy(IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice, IMultiMissionService multiMissionService) :
            base(messageReceiverTypeMatchingSubservice)
        {
            this.multiMissionService = multiMissionService;
        }

        public override MessageReceiverKindEnum ReceiverType => MessageReceiverKindEnum.Mission;

        private readonly IMultiMissionService multiMissionService;
    }
}
