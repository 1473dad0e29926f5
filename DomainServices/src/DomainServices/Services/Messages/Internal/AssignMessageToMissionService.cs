/*
 * Assigns a mission to a message that has none, then packages the message's data for
 * synchronization. Assign writes the mission id onto the message and queues a mission change event
 * in the shared message operation context. It then awaits seven contract creators one after
 * another, each given only the message id, and gathers their results into one synchronization
 * contract. The caller gets back the message and that contract. The contract is null when the
 * message already had a mission. If a creator fails, the error is logged and rethrown, but the
 * mission id and the queued event stay in place.
 */
using System;
using System.Threading.Tasks;
using Common.Logging;
using DomainModel.ChangeEvents;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Synchronization.Messages.Creators;

namespace DomainServices.Services.Messages.Internal
{
    internal class AssignMessageToMissionService : IAssignMessageToMissionService
    {
        private readonly ILogger logger;
        private readonly IAddExternalMessageContractCreator addExternalMessageContractCreator;
        /// <summary>
        /// Shared per operation, so change events added here are collected alongside those from
        /// other services using the same context.
        /// </summary>
        private readonly IMessageOperationContext messageOperationContext;
        private readonly IFavouriteMessageFlagUpdateContractCreator favouriteMessageFlagUpdateContractCreator;
        private readonly IMessageLocationUpdateContractCreator messageLocationUpdateContractCreator;
        private readonly IMessageViewedContractCreator messageViewedContractCreator;
        private readonly INewsMessageFlagUpdateContractCreator newsMessageFlagUpdateContractCreator;
        private readonly IPressReleaseMessageFlagUpdateContractCreator pressReleaseMessageFlagUpdateContractCreator;
        private readonly ISituationReportMessageFlagUpdateContractCreator situationReportMessageFlagUpdateContractCreator;

        public AssignMessageToMissionService(
            ILogger logger,
            IAddExternalMessageContractCreator addExternalMessageContractCreator,
            IMessageOperationContext messageOperationContext,
            IFavouriteMessageFlagUpdateContractCreator favouriteMessageFlagUpdateContractCreator,
            IMessageLocationUpdateContractCreator messageLocationUpdateContractCreator,
            IMessageViewedContractCreator messageViewedContractCreator,
            INewsMessageFlagUpdateContractCreator newsMessageFlagUpdateContractCreator,
            IPressReleaseMessageFlagUpdateContractCreator pressReleaseMessageFlagUpdateContractCreator,
            ISituationReportMessageFlagUpdateContractCreator situationReportMessageFlagUpdateContractCreator)
        {
            this.logger = logger;
            this.addExternalMessageContractCreator = addExternalMessageContractCreator;
            this.messageOperationContext = messageOperationContext;
            this.favouriteMessageFlagUpdateContractCreator = favouriteMessageFlagUpdateContractCreator;
            this.messageLocationUpdateContractCreator = messageLocationUpdateContractCreator;
            this.messageViewedContractCreator = messageViewedContractCreator;
            this.newsMessageFlagUpdateContractCreator = newsMessageFlagUpdateContractCreator;
            this.pressReleaseMessageFlagUpdateContractCreator = pressReleaseMessageFlagUpdateContractCreator;
            this.situationReportMessageFlagUpdateContractCreator = situationReportMessageFlagUpdateContractCreator;
        }

        public async Task<(Message, AssignMessageToMissionSynchronizationContract)> Assign(Message message, Guid missionId)
        {
            // A message that already has a mission keeps it, and the missionId argument is
            // ignored. For example, a message with mission A, called with B, returns (message,
            // null) and MissionId stays A, so callers must handle a null contract.
            if (message.MissionId.HasValue)
                return (message, null);

            // Set before the event is built, because the event is given the message object itself.
            message.MissionId = missionId;

            // The event is recorded as an Update of the Mission change type before any contract is
            // built. A later creator failure therefore does not remove it from the context.
            messageOperationContext.Add(new MissionMessageChangeInfoEvent(
                message.Id,
                message,
                global::Common.Enums.EntityEnums.ActionTypeEnum.Update,
                global::Common.Enums.EntityEnums.MessageChangeTypeEnum.Mission
            ));

            try
            {
                // Each await finishes before the next creator starts, in initializer order. An
                // exception from any creator abandons the whole contract, and nothing partial is
                // returned.
                return (
                    message,
                    new AssignMessageToMissionSynchronizationContract()
                    {
                        AddExternalMessageContract = await addExternalMessageContractCreator.Create(message.Id),
                        FavouriteMessageFlagUpdateContracts = await favouriteMessageFlagUpdateContractCreator.Create(message.Id),
                        MessageLocationUpdateContract = await messageLocationUpdateContractCreator.Create(message.Id),
                        MessageViewedContract = await messageViewedContractCreator.Create(message.Id),
                        NewsMessageFlagUpdateContract = await newsMessageFlagUpdateContractCreator.Create(message.Id),
                        PressReleaseMessageFlagUpdateContract = await pressReleaseMessageFlagUpdateContractCreator.Create(message.Id),
                        SituationReportMessageFlagUpdateContract = await situationReportMessageFlagUpdateContractCreator.Create(message.Id),
                    }
                );
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }
    }
}
