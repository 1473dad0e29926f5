/*
 * Records what is created or modified while a message change is handled, in call order. When built
 * from a synchronization contract, it copies that contract's ids and dates onto entities created
 * locally. Each Add method turns entity data into an info record stamped with the next order
 * number and keeps it only when a mission id is given, tracking the site and mission as it goes.
 * ApplyTemplateIfNecessary takes the lowest-ordered unprocessed template for an entity's type,
 * copies its values onto the entity and marks it processed. The Apply helpers for messages and
 * planned messages must visit entities in the same order the matching Add helpers recorded them,
 * and VerifyApplicationOfTemplates logs any template left unused.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Synchronization.Messages.InformationAndTemplates;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.InformationAndTemplates;
using Interfaces.CommonServices;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;

namespace DomainServices.Services.Messages.Synchronization
{
    public class MessageSynchronizationContext : IMessageSynchronizationContext
    {
        /// <summary>
        /// Text form of the contract, used only in error logs; it stays null when the two-argument
        /// constructor is used.
        /// </summary>
        private readonly string synchronizationEventContractString;
        /// <summary>
        /// Templates from the contract; null when built without one, which
        /// GetFirstUnprocessedTemplate treats as nothing to apply.
        /// </summary>
        private readonly List<IMessageSynchronizationContextBaseInfoTemplateContract> synchronizationEventTemplates;

        /// <summary>
        /// Info records in the order they were added; GetInformation returns this list itself.
        /// </summary>
        private List<IMessageSynchronizationContextBaseInfoContract> Information;
        /// <summary>
        /// Next order number, post-incremented per record, so the first record gets 0, the second
        /// 1, and so on.
        /// </summary>
        private int orderForNewInformation;
        private readonly ILogger logger;
        private readonly IEntityPropertiesSetterService entityPropertiesSetterService;

        public Guid? SiteId { get; private set; }
        /// <summary>
        /// Overwritten by every recorded info, so it holds the mission id of the most recent one.
        /// </summary>
        public Guid? MissionId { get; private set; }
        /// <summary>
        /// True only when built from a contract; it gates both template application and
        /// verification.
        /// </summary>
        public bool IsHandlingSynchronizationEvent { get; private set; } = false;


        /// <summary>
        /// Runs the two-argument constructor first for the shared setup, then loads the contract's
        /// text and templates.
        /// </summary>
        public MessageSynchronizationContext(IEntityPropertiesSetterService entityPropertiesSetterService, ILogger logger, ISynchronizationMessageContract synchronizationMessageContract)
            : this(entityPropertiesSetterService, logger)
        {
            this.synchronizationEventContractString = synchronizationMessageContract.GetContractAsString();
            this.synchronizationEventTemplates = synchronizationMessageContract.CreateTemplates();
            IsHandlingSynchronizationEvent = true;
        }

        public MessageSynchronizationContext(IEntityPropertiesSetterService entityPropertiesSetterService, ILogger logger)
        {
            this.entityPropertiesSetterService = entityPropertiesSetterService;
            this.logger = logger;
            this.Information = new List<IMessageSynchronizationContextBaseInfoContract>();
            this.orderForNewInformation = 0;
        }
        
        /// <summary>
        /// Records a generic entity creation; a call with no mission id is ignored entirely and
        /// leaves SiteId and MissionId untouched.
        /// </summary>
        public void AddCreationInformation(Guid entityId, DateTime dateCreated, Type typeOfCreatedEntity, Guid siteId, Guid? missionId)
        {
            if(missionId.HasValue)
            {
                // The order number is used up before AddInformation runs, so if SetSiteId throws,
                // that number is skipped and never reused.
                var information = new MessageSynchronizationCreationInfoContract(entityId, dateCreated, typeOfCreatedEntity, this.orderForNewInformation++);
                
                this.AddInformation(information, siteId, missionId.Value);
            }
        }

        public void AddMessageHistoryCreationInformation(Guid entityId, Guid? roleId, DateTime dateCreated, Guid siteId, Guid? missionId)
        {
            if(missionId.HasValue)
            {
                var information = new MessageSynchronizationMessageHistoryCreationInfoContract(entityId, roleId, dateCreated, this.orderForNewInformation++);
                
                this.AddInformation(information, siteId, missionId.Value);
            }
        }

        public void AddMessageCreationInformation(Guid entityId, DateTime dateCreated, DateTime? dateSent, MessageTransportWayEnum? transportWay, Guid siteId, Guid? missionId)
        {
            if(missionId.HasValue)
            {
                var information = new MessageSynchronizationMessageCreationInfoContract(entityId, dateCreated, dateSent, transportWay, this.orderForNewInformation++);
                
                this.AddInformation(information, siteId, missionId.Value);
            }
        }

        public void AddModificationInformation(Guid entityId, DateTime dateModified, Type typeOfCreatedEntity, Guid siteId, Guid? missionId)
        {
            if(missionId.HasValue)
            {
                var information = new MessageSynchronizationModificationInfoContract(entityId, dateModified, typeOfCreatedEntity, this.orderForNewInformation++);

                this.AddInformation(information, siteId, missionId.Value);
            }
        }
        
        /// <summary>
        /// Site and mission are set before the add, so a site conflict throws and the record is not
        /// added.
        /// </summary>
        private void AddInformation(IMessageSynchronizationContextBaseInfoContract information, Guid siteId, Guid missionId)
        {
            this.SetSiteId(siteId);
            this.SetMissionId(missionId);

            this.Information.Add(information);
        }
        


        /// <summary>
        /// Returns the entity unchanged unless an event is being handled and a template exists for
        /// its type. The lookup uses entity.GetType() rather than T, so the runtime class decides
        /// which templates match. A found template is marked processed even if its class fits none
        /// of the cases and nothing was applied.
        /// </summary>
        public T ApplyTemplateIfNecessary<T>(T entity) where T : Entity
        {
            if(this.IsHandlingSynchronizationEvent)
            {
                var template = this.GetFirstUnprocessedTemplate(entity.GetType());
                if(template != null)
                {
                    IMessageSynchronizationContextBaseInfoTemplateContract templateContract = template;

                    // Each case reads its values from the template's InfoContract; the message and
                    // history cases throw if the entity is of the wrong class.
                    switch (templateContract)
                    {
                        case MessageSynchronizationCreationInfoTemplateContract creationTemplate:
                            entity = this.ApplyCreationTemplate(creationTemplate.InfoContract.EntityId, creationTemplate.InfoContract.DateCreated, entity);
                            break;
                        case MessageSynchronizationMessageCreationInfoTemplateContract messageCreationTemplate:
                            entity = this.ApplyMessageCreationTemplate(messageCreationTemplate.InfoContract.EntityId, messageCreationTemplate.InfoContract.DateCreated, messageCreationTemplate.InfoContract.DateSent, messageCreationTemplate.InfoContract.TransportWay, entity);
                            break;
                        case MessageSynchronizationMessageHistoryCreationInfoTemplateContract messageHistoryCreationTemplate:
                            entity = this.ApplyMessageHistoryCreationTemplate(messageHistoryCreationTemplate.InfoContract.EntityId, messageHistoryCreationTemplate.InfoContract.RoleId, messageHistoryCreationTemplate.InfoContract.DateCreated, entity);
                            break;
                        case MessageSynchronizationModificationInfoTemplateContract modificationTemplate:
                            entity = this.ApplyModificationTemplate(modificationTemplate.InfoContract.DateModified, entity);
                            break;
                    }

                    template.IsProcessed = true;
                }
            }

            return entity;
        }

        /// <summary>
        /// Records the message first, then its sender and receiver when both the id and the loaded
        /// navigation are present; ApplyMessageCreationTemplatesIfNecessary visits them in that
        /// same order.
        /// </summary>
        public void AddMessageCreationInformation(Message message)
        {
            this.AddMessageCreationInformation(message.Id, message.DateCreated, message.DateSent, message.TransportWay, message.SiteId, message.MissionId);
            if (message.SenderId.HasValue && message.Sender != null)
            {
                this.AddCreationInformation(message.SenderId.Value, message.Sender.DateCreated, typeof(MessageSender), message.SiteId, message.MissionId);
            }
            if (message.ReceiverId.HasValue && message.Receiver != null)
            {
                this.AddCreationInformation(message.ReceiverId.Value, message.Receiver.DateCreated, typeof(MessageReceiver), message.SiteId, message.MissionId);
            }
        }

        public Message ApplyMessageCreationTemplatesIfNecessary(Message message)
        {
            message = this.ApplyTemplateIfNecessary(message);
            if (message.Sender != null) message.Sender = this.ApplyTemplateIfNecessary(message.Sender);
            if (message.Receiver != null) message.Receiver = this.ApplyTemplateIfNecessary(message.Receiver);

            return message;
        }

        /// <summary>
        /// Records the planned message as modified and its senders and receivers as created.
        /// </summary>
        public void AddPlannedMessageModificationInformation(PlannedMessage plannedMessage)
        {
            // DateModified is passed as the modification date.
            this.AddModificationInformation(plannedMessage.Id, plannedMessage.DateModified, typeof(PlannedMessage), plannedMessage.SiteId, plannedMessage.MissionId);
            this.AddPlannedMessageCreationInformationForRelatedEntities(plannedMessage);
        }

        public void AddPlannedMessageCreationInformation(PlannedMessage plannedMessage)
        {
            this.AddCreationInformation(plannedMessage.Id, plannedMessage.DateCreated, typeof(PlannedMessage), plannedMessage.SiteId, plannedMessage.MissionId);
            this.AddPlannedMessageCreationInformationForRelatedEntities(plannedMessage);
        }

        /// <summary>
        /// Both senders are recorded under PlannedMessageSender, current first and original second.
        /// For example, with order numbers 3 and 4, ApplyPlannedMessageTemplatesIfNecessary gives
        /// template 3 to CurrentSender and template 4 to OriginalSender, because it applies them in
        /// the same order. Receivers follow in the collection's enumeration order. CurrentSender
        /// and OriginalSender must be loaded, since their DateCreated is read directly.
        /// </summary>
        private void AddPlannedMessageCreationInformationForRelatedEntities(PlannedMessage plannedMessage)
        {
            this.AddCreationInformation(plannedMessage.CurrentSenderId, plannedMessage.CurrentSender.DateCreated, typeof(PlannedMessageSender), plannedMessage.SiteId, plannedMessage.MissionId);
            this.AddCreationInformation(plannedMessage.OriginalSenderId, plannedMessage.OriginalSender.DateCreated, typeof(PlannedMessageSender), plannedMessage.SiteId, plannedMessage.MissionId);
            foreach (PlannedMessageReceiver receiver in plannedMessage.Receivers)
            {
                this.AddCreationInformation(receiver.Id, receiver.DateCreated, typeof(PlannedMessageReceiver), plannedMessage.SiteId, plannedMessage.MissionId);
            }
        }

        /// <summary>
        /// Applies templates in the order the recording helper adds them: the message, the current
        /// sender, the original sender, then the receivers.
        /// </summary>
        public PlannedMessage ApplyPlannedMessageTemplatesIfNecessary(PlannedMessage message)
        {
            message = this.ApplyTemplateIfNecessary(message);
            message.CurrentSender = this.ApplyTemplateIfNecessary(message.CurrentSender);
            message.OriginalSender = this.ApplyTemplateIfNecessary(message.OriginalSender);
            foreach (PlannedMessageReceiver receiver in message.Receivers)
            {
                this.ApplyTemplateIfNecessary(receiver);
            }

            return message;
        }

        /// <summary>
        /// Returns the live list, so changes the caller makes affect this context.
        /// </summary>
        public List<IMessageSynchronizationContextBaseInfoContract> GetInformation()
        {
            return this.Information;
        }

        /// <summary>
        /// The first recorded site becomes fixed. For example, site A then A again passes, but a
        /// later B throws; the same site repeated is always accepted.
        /// </summary>
        private void SetSiteId(Guid siteId)
        {
            if (this.SiteId.HasValue && this.SiteId.Value != siteId)
            {
                throw new Exception("Different SiteId in MessageSynchronizationContext.");
            }
            this.SiteId = siteId;
        }

        private void SetMissionId(Guid missionId)
        {
            this.MissionId = missionId;
        }

        /// <summary>
        /// Returns null both when there are no templates and when none is left for the type, but
        /// only the second case is logged as an error. TypeOfEntity is compared with the type's
        /// FullName, so templates must carry full type names.
        /// </summary>
        public IMessageSynchronizationContextBaseInfoTemplateContract GetFirstUnprocessedTemplate(Type type)
        {
            if (synchronizationEventTemplates != null)
            {
                var template = this.synchronizationEventTemplates
                               .OrderBy(x => x.Order)
                               .Where(x => x.IsProcessed == false && x.TypeOfEntity == type.FullName)
                               .FirstOrDefault();

                if (template == null)
                {
                    this.logger.Error("No unprocessed template in MessageSynchronizationContext for type = " + type.Name + "\nContract details:\n" +
                                    this.synchronizationEventContractString);
                }

                return template;
            }
            else return null;
        }

        /// <summary>
        /// Logs one error that lists each unprocessed template as its type name and action. Nothing
        /// is thrown, so the caller carries on.
        /// </summary>
        public void VerifyApplicationOfTemplates()
        {
            if (IsHandlingSynchronizationEvent && this.synchronizationEventTemplates.Any(x => x.IsProcessed == false))
            {
                // The label is Creation for creation and message-history templates, Modification
                // for modification templates, and Unknown action type for any other template
                // class.
                var notProcessedTypes = this.synchronizationEventTemplates
                    .Where(x => x.IsProcessed == false)
                    .Select(x => new { x.TypeOfEntity, ActionType = IsTemplateForCreation(x) ? "Creation" : IsTemplateForModification(x) ? "Modification" : "Unknown action type" });

                string message = "synchronizationEventTemplates in MessageSynchronizationContext has not been applied properly, not all templates are processed: " +
                    string.Join(", ", notProcessedTypes.Select(x => x.TypeOfEntity + "->" + x.ActionType));

                this.logger.Error("\n" + message + "\nContract details:\n" + this.synchronizationEventContractString);
            }
        }

        private bool IsTemplateForCreation(IMessageSynchronizationContextBaseInfoTemplateContract template)
            => template is MessageSynchronizationCreationInfoTemplateContract || template is MessageSynchronizationMessageHistoryCreationInfoTemplateContract;

        private bool IsTemplateForModification(IMessageSynchronizationContextBaseInfoTemplateContract template)
            => template is MessageSynchronizationModificationInfoTemplateContract;

        /// <summary>
        /// Hands the template's id and creation date to the setter service, and the entity it
        /// returns replaces the argument.
        /// </summary>
        private T ApplyCreationTemplate<T>(Guid entityId, DateTime dateCreated, T entity) where T : Entity
        {
            entity = entityPropertiesSetterService.SetIdAndDateCreated(entity, entityId, dateCreated);

            return entity;
        }

        /// <summary>
        /// History templates also restore RoleId, which may be null.
        /// </summary>
        private T ApplyMessageHistoryCreationTemplate<T>(Guid entityId, Guid? roleId, DateTime dateCreated, T entity) where T : Entity
        {
            if (!(entity is MessageHistory))
            {
                throw new Exception("Invalid entity type for MessageSynchronizationMessageHistoryCreationInfoTemplateContract.");
            }
            MessageHistory history = (entity as MessageHistory);

            history = this.ApplyCreationTemplate(entityId, dateCreated, history);
            history.RoleId = roleId;

            return entity;
        }

        /// <summary>
        /// DateSent is always overwritten, even with null, while TransportWay changes only when the
        /// template has a value.
        /// </summary>
        private T ApplyMessageCreationTemplate<T>(Guid entityId, DateTime dateCreated, DateTime? dateSent, MessageTransportWayEnum? transportWay, T entity) where T : Entity
        {
            if (!(entity is Message))
            {
                throw new Exception("Invalid entity type for MessageSynchronizationMessageCreationInfoTemplateContract.");
            }
            Message message = (entity as Message);

            message = this.ApplyCreationTemplate(entityId, dateCreated, message);
            message.DateSent = dateSent;
            if (transportWay.HasValue)
            {
                message.TransportWay = transportWay.Value;
            }

            return entity;
        }

        /// <summary>
        /// Only the modification date is set; the id and creation date stay as they were.
        /// </summary>
        private T ApplyModificationTemplate<T>(DateTime dateModified, T entity) where T : Entity
        {
            entity = entityPropertiesSetterService.SetDateModified(entity, dateModified);

            return entity;
        }
    }
}
