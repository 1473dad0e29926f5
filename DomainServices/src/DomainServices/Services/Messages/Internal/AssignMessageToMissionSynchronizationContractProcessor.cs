/*
 * Applies a synchronization contract of the kind Assign builds, handing each populated part to the
 * matching message service. Parts are applied one at a time in a fixed order, and null parts are
 * skipped. A failure stops the remaining parts. Parts already applied are not undone here. The
 * exception is logged and rethrown.
 */
using System;
using System.Threading.Tasks;
using Common.Logging;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;

namespace DomainServices.Services.Messages.Internal
{
    internal class AssignMessageToMissionSynchronizationContractProcessor : IAssignMessageToMissionSynchronizationContractProcessor
    {
        private readonly ILogger logger;
        private readonly IExternalMessageSubservice externalMessageSubservice;
        private readonly IMessagePropertyService messagePropertyService;
        private readonly IMessageViewStatusChangingService messageViewStatusChangingService;

        public AssignMessageToMissionSynchronizationContractProcessor(
            ILogger logger,
            IExternalMessageSubservice externalMessageSubservice,
            IMessagePropertyService messagePropertyService,
            IMessageViewStatusChangingService messageViewStatusChangingService)
        {
            this.logger = logger;
            this.externalMessageSubservice = externalMessageSubservice;
            this.messagePropertyService = messagePropertyService;
            this.messageViewStatusChangingService = messageViewStatusChangingService;
        }

        public async Task Process(AssignMessageToMissionSynchronizationContract contract)
        {
            try
            {
                // Every part is optional. A contract whose properties are all null completes
                // without calling any service.
                if (contract.AddExternalMessageContract != null)
                {
                    await externalMessageSubservice.AddExternalMessage(contract.AddExternalMessageContract);
                }

                // Favourites form a collection, applied element by element in enumeration order.
                // An empty collection makes no calls.
                if (contract.FavouriteMessageFlagUpdateContracts != null)
                {
                    foreach (var favouriteMessageFlagUpdateContract in contract.FavouriteMessageFlagUpdateContracts)
                    {
                        await messagePropertyService.UpdateFavouriteMessageFlag(favouriteMessageFlagUpdateContract);
                    }
                }

                if (contract.MessageLocationUpdateContract != null)
                {
                    await messagePropertyService.UpdateMessageLocation(contract.MessageLocationUpdateContract);
                }

                if (contract.MessageViewedContract != null)
                {
                    await messageViewStatusChangingService.MessageViewed(contract.MessageViewedContract);
                }

                if (contract.NewsMessageFlagUpdateContract != null)
                {
                    await messagePropertyService.UpdateNewsMessageFlag(contract.NewsMessageFlagUpdateContract);
                }

                // Situation report is applied before press release here, the reverse of their
                // order in Assign's initializer.
                if (contract.SituationReportMessageFlagUpdateContract != null)
                {
                    await messagePropertyService.UpdateSituationReportFlag(contract.SituationReportMessageFlagUpdateContract);
                }

                if (contract.PressReleaseMessageFlagUpdateContract != null)
                {
                    await messagePropertyService.UpdatePressReleaseFlag(contract.PressReleaseMessageFlagUpdateContract);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                // Rethrown after logging so the caller still sees the failure with its original
                // stack.
                throw;
            }
        }
    }
}
