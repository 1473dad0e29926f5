/*
 * Creates a chat message in the simulation timer status category when the timer starts, restarts
 * or pauses. Each public method looks up a localized text and passes it to one shared routine.
 * That routine builds a sender from the current user's name and creates the message for the
 * mission given in the contract.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Internal
{
    internal class SimulationTimerStatusMessageSubservice : ISimulationTimerStatusMessageSubservice
    {
        private readonly ILocalizationProvider localizationProvider;

        private readonly IMessageCreationSubservice messageCreationSubservice;

        private readonly IMessageSenderSubservice messageSenderSubservice;

        private readonly IUserSessionManager userSessionManager;

        private readonly IRepository<User> userRepository;

        public SimulationTimerStatusMessageSubservice(
            ILocalizationProvider localizationProvider,
            IMessageCreationSubservice messageCreationSubservice,
            IMessageSenderSubservice messageSenderSubservice,
            IUserSessionManager userSessionManager,
            IRepository<User> userRepository)
        {
            this.localizationProvider = localizationProvider;
            this.messageCreationSubservice = messageCreationSubservice;
            this.messageSenderSubservice = messageSenderSubservice;
            this.userSessionManager = userSessionManager;
            this.userRepository = userRepository;
        }

        /// <summary>
        /// The three public methods differ only in the localization key they pass, so each produces
        /// the same kind of message with different text.
        /// </summary>
        public async Task CreateSimulationTimerStartedMessage(AddSimulationTimerStatusMessageContract contract)
        {
            await this.CreateMessage(contract, this.localizationProvider.GetLocalizedValue("Message_SimulationTimerStarted"));
        }

        public async Task CreateSimulationTimerRestartedMessage(AddSimulationTimerStatusMessageContract contract)
        {
            await this.CreateMessage(contract, this.localizationProvider.GetLocalizedValue("Message_SimulationTimerRestarted"));
        }

        public async Task CreateSimulationTimerPausedMessage(AddSimulationTimerStatusMessageContract contract)
        {
            await this.CreateMessage(contract, this.localizationProvider.GetLocalizedValue("Message_SimulationTimerPaused"));
        }

        /// <summary>
        /// The null check runs after the caller has already looked up the text, so a null contract
        /// still triggers that localization lookup before throwing.
        /// </summary>
        private async Task CreateMessage(AddSimulationTimerStatusMessageContract contract, string text)
        {
            if (contract == null)
            {
                throw new ArgumentNullException(nameof(contract));
            }

            // A new group key is made on each call, so each timer event starts its own message
            // group rather than joining an earlier one.
            var messageGroupKey = Guid.NewGuid();
            var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
            // The name is read for the user in the current session. FirstOrDefaultAsync yields
            // null when no user row matches, and that null becomes the sender text.
            var userName = await this.userRepository
                .GetMany(x => x.Id == currentUserSession.UserId)
                .Select(x => x.Name)
                .FirstOrDefaultAsync();
            var createSenderDto = new CreateMessageSenderDto
            {
                Text = userName,
            };

            // The sender is created first because the message DTO needs the returned sender.
            var sender = await this.messageSenderSubservice.CreateMessageSender(createSenderDto);

            var messageDto = new MessageDto
            {
                MissionId = contract.MissionId,
                Text = text,
                MessageGroupKey = messageGroupKey,
                Sender = sender,
            };

            // The category is fixed here, so callers cannot choose it and every message from this
            // service shares it.
            await this.messageCreationSubservice.CreateMessage(MessageCategoryEnum.SimulationTimerStatus, messageDto);
        }
    }
}
