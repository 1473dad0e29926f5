/*
 * Sends a telemetry reading as a message to a set of receivers, then publishes a synchronization
 * event for it. SendTelemetryMessage opens a shared synchronization-context scope and a shared
 * data-context scope. Inside a transaction it builds the text, creates one sender and one message
 * per receiver, then commits. Receivers come from the department the contract names or, when it
 * names none, from every role configured as radio. The event is published only after the commit,
 * while both shared scopes are still open.
 */
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainModel;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Security.Roles;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Synchronization.Messages;

using System.Collections.Generic;
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore.Storage;
using DomainModel.Entitites;

namespace DomainServices.Services.Messages
{
    internal class TelemetryMessageService : ITelemetryMessageService
    {
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IMessageSenderSubservice messageSenderSubservice;
        private readonly IMessageReceiverSubservice messageReceiverSubservice;
        private readonly IMessageCreationSubservice messageCreationSubservice;
        private readonly IRepository<MissionResource> missionResourceRepository;
        private readonly IRoleConfigurationManager roleConfigurationManager;
        private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly ILocalizationProvider localizationProvider;


        public TelemetryMessageService(IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IMessageSenderSubservice messageSenderSubservice, IMessageReceiverSubservice messageReceiverSubservice,
            IMessageCreationSubservice messageCreationSubservice, IRepository<MissionResource> missionResourceRepository,
            IRoleConfigurationManager roleConfigurationManager, IMessageSynchronizationSubservice messageSynchronizationSubservice,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider, ILocalizationProvider localizationProvider)
        {
            this.dataContextProvider = dataContextProvider;
            this.messageSenderSubservice = messageSenderSubservice;
            this.messageReceiverSubservice = messageReceiverSubservice;
            this.messageCreationSubservice = messageCreationSubservice;
            this.missionResourceRepository = missionResourceRepository;
            this.roleConfigurationManager = roleConfigurationManager;
            this.messageSynchronizationSubservice = messageSynchronizationSubservice;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.localizationProvider = localizationProvider;
        }


        /// <summary>
        /// The nesting order matters: the commit happens before publishing. An exception in text
        /// building, message creation or the commit leaves the using blocks first, so no event is
        /// published for a send that was not committed.
        /// </summary>
        public async Task SendTelemetryMessage(SendTelemetryMessageContract contract)
        {
            using (this.messageSynchronizationContextProvider.CreateSharedScope())
            {
                using (this.dataContextProvider.CreateSharedDataContextScope())
                {
                    using (var scope = this.dataContextProvider.CreateTransactionScope())
                    {
                        string text = GetText(contract.MissionResourceName, contract.TelemetryDataValues);

                        await CreateMessagesToReceivers(text, contract);

                        await scope.CommitAsync();
                    }

                    // Runs after the transaction scope is disposed but before the shared scopes
                    // end.
                    await this.messageSynchronizationSubservice.PublishSendTelemetryMessageEvent(contract);
                }
            }
        }

        /// <summary>
        /// All messages share one new group key and one sender created up front, and each receiver
        /// gets its own message. With three receivers, one sender and three messages are created,
        /// and three ids come back in receiver order. With no receivers, no messages are created,
        /// though the sender still is.
        /// </summary>
        private async Task<IEnumerable<Guid>> CreateMessagesToReceivers(string text, SendTelemetryMessageContract contract)
        {
            Guid messageGroupKey = Guid.NewGuid();
            MessageSenderDto sender = await GetSender(contract);
            IEnumerable<MessageReceiverDto> receivers = await this.GetReceivers(contract);

            List<Guid> createdMessagesIds = new List<Guid>();

            foreach (MessageReceiverDto receiver in receivers)
            {
                var messageDto = new MessageDto
                {
                    MessageGroupKey = messageGroupKey,
                    Receiver = receiver,
                    Sender = sender,
                    MissionId = contract.MissionId,
                    Text = text
                };

                Guid messageId = await this.messageCreationSubservice.CreateMessage(MessageCategoryEnum.TelemetryMessage, messageDto);
                createdMessagesIds.Add(messageId);
            }

            return createdMessagesIds;
        }

        /// <summary>
        /// The sender is built from the mission resource id alone.
        /// </summary>
        private async Task<MessageSenderDto> GetSender(SendTelemetryMessageContract contract)
        {
            var createSenderDto = new CreateMessageSenderDto
            {
                MissionResourceId = contract.MissionResourceId
            };

            MessageSenderDto sender = await this.messageSenderSubservice.CreateMessageSender(createSenderDto);
            
            return sender;
        }

        /// <summary>
        /// A department id from the contract takes priority; without one, receivers are gathered
        /// from the radio roles.
        /// </summary>
        private async Task<IEnumerable<MessageReceiverDto>> GetReceivers(SendTelemetryMessageContract contract)
        {
            Guid? departmentId = contract.GetDepartmentId();

            if (departmentId.HasValue)
            {
                var createDto = new CreateMessageReceiversDto
                {
                    DepartmentId = departmentId.Value
                };
                
                IEnumerable<MessageReceiverDto> receivers = await this.messageReceiverSubservice.CreateMatchingMessageReceivers(createDto);
                return receivers;
            }
            else
            {
                IEnumerable<MessageReceiverDto> receivers = await this.GetReceiversForRadioRoles();
                return receivers;
            }
        }

        /// <summary>
        /// Calls CreateMatchingMessageReceivers once per radio role and appends each result list in
        /// role enumeration order without merging; with no radio roles the result is empty.
        /// </summary>
        private async Task<IEnumerable<MessageReceiverDto>> GetReceiversForRadioRoles()
        {
            List<MessageReceiverDto> receivers = new List<MessageReceiverDto>();

            var roleConfigurations = await this.roleConfigurationManager.GetRoleConfigurations();
            
            var radioRoles = roleConfigurations.Where(x => x.Value.IsRadio);

            foreach (var radioRole in radioRoles)
            {
                var createMessageReceiversDto = new CreateMessageReceiversDto
                {
                    RoleId = radioRole.Value.Id
                };

                var receiversForRole = await this.messageReceiverSubservice.CreateMatchingMessageReceivers(createMessageReceiversDto);

                receivers.AddRange(receiversForRole);
            }
            
            return receivers;
        }

        /// <summary>
        /// The first part is the localized TelemetryMessage_Text with {{ResourceName}} replaced;
        /// the second lists one line per value, sorted by Name. For example, values Speed=5 and
        /// Altitude=100 give the header, then "Name: Altitude, Value: 100", then "Name: Speed,
        /// Value: 5". An empty array leaves the header followed by a bare line break.
        /// </summary>
        private string GetText(string resourceName, MiviZo.RestApi.Contracts.Resource.TelemetryDataRowRestApiContract[] telemetryDataValues)
        {
            string a = this.localizationProvider.GetLocalizedValue("TelemetryMessage_Text")
                      .Replace("{{ResourceName}}", resourceName);

            string b = string.Join(Environment.NewLine, telemetryDataValues.OrderBy(dv => dv.Name).Select(dv => "Name: " + dv.Name + ", Value: " + dv.Value));
            
            return a + Environment.NewLine + b;
        }
    }
}
