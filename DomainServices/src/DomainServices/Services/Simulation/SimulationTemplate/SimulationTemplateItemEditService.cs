/*
 * Edits three kinds of simulation-template items: events, information entries and messages. Each
 * public method opens a transaction scope and first asks the scheduler service to set and validate
 * the item's new date. Only when the scheduler succeeds (or, for events, when the contract is a
 * joker) does it load the entity, overwrite its fields, save and commit it, and emit a mission
 * synchronization edit event. Otherwise it rolls the scope back and returns the scheduler's
 * result. Event and message edits also notify the storybook change notifier. Message edits also
 * reconcile attachments and resolve sender and receiver.
 */
using System.Diagnostics;
using Contracts.Mission.SimulationEntities;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Contracts.Simulation.SimulationTemplate.Edit;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Simulation.Scheduler;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Simulation.SimulationTemplate
{
    /// <summary>
    /// Holds eleven injected dependencies in read-only fields and keeps no other state, so each
    /// call depends only on its contract, the current user session and the scope it opens.
    /// </summary>
    internal class SimulationTemplateItemEditService : ISimulationTemplateItemEditService
    {
        #region Private Data

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IRepository<SimulationMessage> simulationMessageRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IRepository<SimulationEvent> simulationEventRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IRepository<SimulationInformation> simulationInformationRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISimulationSchedulerService simulationSchedulerService;

        /// <summary>
        /// Source of the transaction scope that each public method opens, then commits on success
        /// or rolls back on failure, and always disposes in its finally block.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        /// <summary>
        /// Used for side effects on related items: pushing joker and timeline state onto an event's
        /// messages, pushing a message's values onto its event, and resolving sender and receiver
        /// entities.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISimulationTemplateItemSubservice simulationTemplateItemSubservice;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISimulationMessageAttachmentService simulationMessageAttachmentService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IUserSessionManager userSessionManager;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IUserService userService;

        /// <summary>
        /// Called only by UpdateEvent and UpdateMessage after their commit; UpdateInformation never
        /// notifies it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IStorybookChangeNotifier changeNotifier;

        #endregion

        /// <summary>
        /// Stores each dependency as given, with no null checks.
        /// </summary>
        public SimulationTemplateItemEditService(
            IRepository<SimulationMessage> simulationMessageRepository,
            IRepository<SimulationEvent> simulationEventRepository,
            IRepository<SimulationInformation> simulationInformationRepository,
            ISimulationSchedulerService simulationSchedulerService,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISimulationTemplateItemSubservice simulationTemplateItemSubservice,
            ISimulationMessageAttachmentService simulationMessageAttachmentService,
            IUserSessionManager userSessionManager,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            IUserService userService,
            IStorybookChangeNotifier changeNotifier)
        {
            this.simulationMessageRepository = simulationMessageRepository;
            this.simulationEventRepository = simulationEventRepository;
            this.simulationInformationRepository = simulationInformationRepository;
            this.simulationSchedulerService = simulationSchedulerService;
            this.dataContextProvider = dataContextProvider;
            this.simulationTemplateItemSubservice = simulationTemplateItemSubservice;
            this.simulationMessageAttachmentService = simulationMessageAttachmentService;
            this.userSessionManager = userSessionManager;
            this.synchronizationEventEmitterService = synchronizationEventEmitterService;
            this.userService = userService;
            this.changeNotifier = changeNotifier;
        }

        #region ISimulationTemplateItemEditService implementation

        public async Task<SetSimulationEventDateResultContract> UpdateEvent(EditSimulationItemEventContract contract)
        {
            var scope = dataContextProvider.CreateTransactionScope();
            try
            {
                // A null start or end date is sent to the scheduler as default(DateTime), because
                // GetValueOrDefault replaces a missing value.
                var result = await simulationSchedulerService.SetEventDate(new SetSimulationEventDateContract()
                {
                    MissionId = contract.SimulationTemplateId,
                    StartDate = contract.StartEventDateTime.GetValueOrDefault(),
                    EndDate = contract.EndEventDateTime.GetValueOrDefault(),
                    Id = contract.Id,
                    ConfirmedValidationResults = contract.ConfirmedValidationResults
                });
                // A joker contract proceeds even when the scheduler rejects the dates. In that
                // case the scheduler's failure result is discarded and the method still returns
                // success.
                if (result.Success || contract.IsJoker)
                {
                    var eventItem = await simulationEventRepository.GetSingleAsync(x => x.Id == contract.Id);
                    eventItem.Color = contract.Color;
                    eventItem.ChangeRequest = contract.ChangeRequest;
                    // The stored joker flag comes from the dates, not from contract.IsJoker. For
                    // example, start set and end null gives true, and both dates set gives false,
                    // even if the contract said joker.
                    eventItem.IsJoker = !contract.StartEventDateTime.HasValue || !contract.EndEventDateTime.HasValue;
                    eventItem.IsVisibleInTimeline = contract.ShowInTimeline;
                    eventItem.Title = contract.EventDescription;
                    eventItem.ExpectedReaction = contract.Comment;
                    eventItem.StartDate = contract.StartEventDateTime;
                    eventItem.EndDate = contract.EndEventDateTime;
                    // The event's messages are updated through the subservice before the event
                    // itself is saved, so both changes fall inside the same scope.
                    await simulationTemplateItemSubservice.ChangeEventMessagesToJoker(contract.Id, contract.StartEventDateTime, contract.EndEventDateTime);
                    await simulationTemplateItemSubservice.ChangeEventMessagesShowInTimeline(contract.Id, contract.ShowInTimeline);
                    await simulationEventRepository.UpdateAsync(eventItem);
                    // Commit comes before the notifier and the sync emission here, so if either of
                    // those throws, the commit has already run and the finally block only disposes
                    // the scope.
                    await scope.CommitAsync();
                    changeNotifier.Notify(new StorybookChangeEvent() { ActionType = ActionTypeEnum.Update, MissionId = contract.SimulationTemplateId });
                    // The sync payload is built from the updated entity and stamped with its
                    // DateModified value.
                    var eventContract = new BaseSynchronizationUpdateContract<SyncSimulationEntityContract<SimulationEvent>>(SyncSimulationEntityContract<SimulationEvent>.FromEntity(eventItem, Enums.SyncSimulationItemTypeEnum.Event), eventItem.DateModified);
                    var syncEvent = new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_SimulationEntity_Edit, SynchronizationEventCategory.Mission_SimulationEntity, eventItem.MissionId, eventContract, eventItem.Id, eventItem.SiteId);
                    await synchronizationEventEmitterService.EmitEvent(syncEvent, false);
                    // Returns a new success contract rather than the scheduler's result, so any
                    // details the scheduler produced are not passed back.
                    return new SetSimulationEventDateResultContract() { Success = true };
                }
                else
                {
                    // Rolls back and returns the scheduler's own result, so the caller receives
                    // its failure details unchanged.
                    await scope.RollbackAsync();
                    return result;
                }
            }
            finally
            {
                // Runs on every path: after commit, after rollback, and when an exception escapes.
                scope?.Dispose();
            }
        }

        /// <summary>
        /// Unlike UpdateEvent, there is no joker bypass, so a scheduler failure always ends in
        /// rollback. This method also does not call the change notifier.
        /// </summary>
        public async Task<SetSimulationInformationDateResultContract> UpdateInformation(EditSimulationItemInformationContract contract)
        {
            var scope = dataContextProvider.CreateTransactionScope();
            try
            {
                var result = await simulationSchedulerService.SetInformationDate(new SetSimulationInformationDateContract()
                {
                    MissionId = contract.SimulationTemplateId,
                    Date = contract.InformationDateTime.GetValueOrDefault(),
                    Id = contract.Id,
                    ConfirmedValidationResults = contract.ConfirmedValidationResults
                });
                if (result.Success)
                {
                    var informationItem = await simulationInformationRepository.GetSingleAsync(x => x.Id == contract.Id);
                    informationItem.Color = contract.Color;
                    informationItem.ChangeRequest = contract.ChangeRequest;
                    informationItem.Title = contract.Information;
                    // A missing date is stored as default(DateTime), whereas messages keep a null
                    // PlannedDate.
                    informationItem.PlannedDate = contract.InformationDateTime.GetValueOrDefault();
                    await simulationInformationRepository.UpdateAsync(informationItem);
                    await scope.CommitAsync();
                    var eventContract = new BaseSynchronizationUpdateContract<SyncSimulationEntityContract<SimulationInformation>>(SyncSimulationEntityContract<SimulationInformation>.FromEntity(informationItem, Enums.SyncSimulationItemTypeEnum.Information), informationItem.DateModified);
                    var syncEvent = new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_SimulationEntity_Edit, SynchronizationEventCategory.Mission_SimulationEntity, informationItem.MissionId, eventContract, informationItem.Id, informationItem.SiteId);
                    await synchronizationEventEmitterService.EmitEvent(syncEvent, false);
                    return new SetSimulationInformationDateResultContract() { Success = true };
                }
                else
                {
                    await scope.RollbackAsync();
                    return result;
                }
            }
            finally
            {
                scope?.Dispose();
            }
        }

        public async Task<SetSimulationMessageDateResultContract> UpdateMessage(EditSimulationItemMessageContract contract)
        {
            // Loads the user before the scope is created; the user's id and name are passed as the
            // owner of any attachments added below.
            var userSession = await userSessionManager.GetCurrentUserSession();
            var user = await userService.GetByIdAsync(userSession.UserId);
            var scope = dataContextProvider.CreateTransactionScope();
            try
            {
                // Starts as success so that a message without a date skips the scheduler entirely
                // and goes straight to the update.
                var result = new SetSimulationMessageDateResultContract() { Success = true };
                if (contract.MessageDateTime.HasValue)
                {
                    result = await simulationSchedulerService.SetMessageDate(new SetSimulationMessageDateContract()
                    {
                        MissionId = contract.SimulationTemplateId,
                        Date = contract.MessageDateTime.GetValueOrDefault(),
                        Id = contract.Id,
                        IsMessageDeployment = false,
                        ConfirmedValidationResults = contract.ConfirmedValidationResults,
                        EventId = contract.EventIdValue
                    });
                }
                if (result.Success)
                {
                    // Sender and Receiver are loaded with the message so that UpdateSender and
                    // UpdateReceiver replace the loaded navigation values.
                    var messageItem = await simulationMessageRepository.GetSingleByIdAsync(contract.Id, includePropertyPaths: new string[] { "Receiver", "Sender" });
                    if (contract.ShouldUpdateAttachments)
                    {
                        var oldAttachments = await simulationMessageAttachmentService.Get(contract.Id);
                        // Deletes old attachments whose FileId no longer appears in the contract's
                        // list. For example, old files {1,2} and new list {2,3} delete file 1, add
                        // file 3 on the next line, and leave 2 untouched.
                        await simulationMessageAttachmentService.Delete(oldAttachments.Where(x => !contract.DocumentArchiveFilesId.Contains(x.FileId)).ToList(), messageItem.SiteId);
                        // Adds only the ids in the new list that were not already attached, so
                        // repeated saves with the same list add nothing.
                        await simulationMessageAttachmentService.Add(contract.Id, contract.DocumentArchiveFilesId.Except(oldAttachments.Select(x => x.FileId)), contract.Files, null, user.Id, user.Name, messageItem.SiteId);
                    }
                    messageItem.ChangeRequest = contract.ChangeRequest;
                    messageItem.Color = contract.Color;
                    messageItem.IsCompleted = contract.Completed;
                    messageItem.SimulationEventId = contract.EventIdValue;
                    messageItem.IsVisibleInTimeline = contract.ShowInTimeline;
                    // A missing message type is stored as 0 through GetValueOrDefault.
                    messageItem.MessageTypeId = contract.MessageTypeId.GetValueOrDefault();
                    messageItem.MessageSubTypeId = contract.MessageSubTypeId;
                    messageItem.ResponsibleRoleId = contract.ResponsibleRoleId;
                    messageItem.Priority = GetPriority(contract);
                    messageItem.Title = contract.Headline;
                    messageItem.Text1 = contract.Text1;
                    messageItem.Text2 = contract.Text2;
                    messageItem.Text3 = contract.Text3;
                    messageItem.TransportWay = contract.TransportWay;
                    messageItem.PlannedDate = contract.MessageDateTime;
                    messageItem.ExpectedReaction = contract.Comment;
                    // A message is a joker only when it has no date and is not marked NotUsed. No
                    // date and NotUsed false gives true; no date and NotUsed true gives false; any
                    // date gives false.
                    messageItem.IsJoker = !contract.MessageDateTime.HasValue && !contract.NotUsed;
                    await UpdateSender(contract, messageItem);
                    await UpdateReceiver(contract, messageItem);
                    // Passes contract.IsJoker to the event, not the joker value just computed for
                    // the message on the line above.
                    await simulationTemplateItemSubservice.SetEventValuesForMessage(contract.EventIdValue, contract.ShowInTimeline, contract.MessageDateTime, contract.NotUsed, contract.IsJoker);
                    // Map position is always rewritten from the contract's longitude, latitude and
                    // address, even when those values are unchanged.
                    messageItem.SetMapPosition(new GeoLocation(contract.MapLongitude, contract.MapLatitude, contract.MapAddress));
                    await simulationMessageRepository.UpdateAsync(messageItem);
                    var eventContract = new BaseSynchronizationUpdateContract<SyncSimulationEntityContract<SimulationMessage>>(SyncSimulationEntityContract<SimulationMessage>.FromEntity(messageItem, Enums.SyncSimulationItemTypeEnum.Message), messageItem.DateModified);
                    var syncEvent = new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_SimulationEntity_Edit, SynchronizationEventCategory.Mission_SimulationEntity, messageItem.MissionId, eventContract, messageItem.Id, messageItem.SiteId);
                    // Unlike the event and information updates, the sync event here is emitted
                    // before CommitAsync, while the scope is still open.
                    await synchronizationEventEmitterService.EmitEvent(syncEvent, false);
                    await scope.CommitAsync();
                    changeNotifier.Notify(new StorybookChangeEvent() { ActionType = ActionTypeEnum.Update, MissionId = contract.SimulationTemplateId });
                }
                else
                {
                    await scope.RollbackAsync();
                }
                // Returns the scheduler's result, or the preset success when there was no date, on
                // both the committed and rolled-back paths.
                return result;
            }
            finally
            {
                scope?.Dispose();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Derives the stored priority from the date and the requested priority. Date set and
        /// priority above NotSet keeps the requested value; date set and priority null or NotSet
        /// gives Low; no date gives null whatever was requested. When Priority is null, the lifted
        /// comparison in the first test is false, so null falls to the second test.
        /// </summary>
        private MessagePriorityEnum? GetPriority(EditSimulationItemMessageContract contract)
        {
            if (contract.MessageDateTime.HasValue && contract.Priority > MessagePriorityEnum.NotSet)
            {
                return contract.Priority;
            }
            else if (contract.MessageDateTime.HasValue && (contract.Priority == null || contract.Priority == MessagePriorityEnum.NotSet))
            {
                return MessagePriorityEnum.Low;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A non-null contract receiver is resolved by the subservice and assigned as the
        /// navigation property. A null one clears only ReceiverId.
        /// </summary>
        private async Task UpdateReceiver(EditSimulationItemMessageContract contract, SimulationMessage messageItem)
        {
            if (contract.Receiver != null)
            {
                messageItem.Receiver = await simulationTemplateItemSubservice.GetReceiver(contract.Receiver);
            }
            else
            {
                messageItem.ReceiverId = null;
            }
        }

        /// <summary>
        /// Mirrors UpdateReceiver for the sender. UpdateMessage calls this first, then
        /// UpdateReceiver.
        /// </summary>
        private async Task UpdateSender(EditSimulationItemMessageContract contract, SimulationMessage messageItem)
        {
            if (contract.Sender != null)
            {
                messageItem.Sender = await simulationTemplateItemSubservice.GetSender(contract.Sender);
            }
            else
            {
                messageItem.SenderId = null;
            }
        }

        #endregion
    }
}
