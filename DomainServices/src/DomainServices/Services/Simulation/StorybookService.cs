/*
 * Implements the storybook operations for one simulation mission: it reads messages, events and
 * information items, edits their status, colour, grade, change request and dates, and sends change
 * requests back to the items they were copied from. GetItems merges the three item kinds into one
 * timeline and numbers them. Date changes go through the simulation scheduler service. Deployment
 * and joker unlocking wrap the scheduler call and the follow-up entity edits in one transaction.
 * After a successful change, the methods raise a StorybookChangeEvent for the mission through the
 * change notifier, usually once the data scope or transaction has closed.
 */
using Common;
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Simulation.Scheduler;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DomainModel;

namespace DomainServices.Services.Simulation
{
    public partial class StorybookService : IStorybookService
    {
        /// <summary>
        /// Supplies the shared data context scopes and transaction scopes that group the repository
        /// calls in each method.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;
        private readonly IRepository<SimulationMessage> _simulationMessageRepository;
        private readonly IRepository<SimulationEvent> _simulationEventRepository;
        private readonly IRepository<SimulationInformation> _simulationInformationRepository;
        /// <summary>
        /// Receives a StorybookChangeEvent with the mission id after each successful change, so
        /// listeners can refresh that mission's storybook.
        /// </summary>
        private readonly IStorybookChangeNotifier _storybookChangeNotifier;
        /// <summary>
        /// Checks and stores planned dates for messages, events and information, and returns a
        /// result whose Success flag decides what the callers do next.
        /// </summary>
        private readonly ISimulationSchedulerService _simulationSchedulerService;

        /// <summary>
        /// Only the data context provider, the three item repositories, the change notifier and the
        /// scheduler are kept in fields; the other constructor arguments are not stored.
        /// </summary>
        public StorybookService(
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IRepository<Mission> missionRepository,
            IRepository<SimulationMessage> simulationMessageRepository,
            IRepository<SimulationEvent> simulationEventRepository,
            IRepository<SimulationInformation> simulationInformationRepository,
            IRepository<SimulationMessageAttachment> simulationMessageAttachmentRepository,
            IStorybookChangeNotifier storybookChangeNotifier,
            ISimulationSchedulerService simulationSchedulerService,
            IMessageAttachmentEntityService messageAttachmentEntityService)
        {
            _dataContextProvider = dataContextProvider;
            _simulationMessageRepository = simulationMessageRepository;
            _simulationEventRepository = simulationEventRepository;
            _simulationInformationRepository = simulationInformationRepository;
            _storybookChangeNotifier = storybookChangeNotifier;
            _simulationSchedulerService = simulationSchedulerService;
        }

        /// <summary>
        /// Builds the timeline inside one shared data context scope, so the three reads share one
        /// context. Each item gets an Order equal to its position across all three kinds, which
        /// lets a client interleave the separate lists again.
        /// </summary>
        public async Task<GetStorybookItemsResultContract> GetItems(GetStorybookItemsFilterContract filter)
        {
            using (_dataContextProvider.CreateSharedDataContextScope())
            {
                // Calls the message overload that takes a cancellation token, passing none.
                var messageItems = await GetItems(filter, CancellationToken.None);
                var eventItems = await GetEventsAsync(filter);
                var informationItems = await GetInformationsAsync(filter);

                // Union also removes items that compare equal. Dated items come before undated
                // ones, then items are sorted by ascending date, and items on the same date are
                // sorted by kind. For example, an event and a message both at 10:00 become event
                // then message, and an item with no date goes after both.
                var items = messageItems
                    .Cast<IStorybookItemContract>()
                    .Union(eventItems)
                    .Union(informationItems)
                    .OrderByDescending(x => x.Date.HasValue)
                    .ThenBy(x => x.Date)
                    .ThenBy(x => OrderByStorybookType(x))
                    .ToList();

                // Numbering runs over the merged list, so an event could get Order 0 and a message
                // Order 1 even though they end up in different result lists.
                int order = 0;
                foreach (var item in items)
                {
                    item.Order = order++;
                }

                // Splits the sorted list back by runtime type; each list keeps the merged order
                // and the global Order values.
                return new GetStorybookItemsResultContract
                {
                    Messages = items.
                        Where(x => x is StorybookMessageContract)
                        .Cast<StorybookMessageContract>()
                        .ToList(),
                    Events = items
                        .Where(x => x is StorybookEventContract)
                        .Cast<StorybookEventContract>()
                        .ToList(),
                    Information = items
                        .Where(x => x is StorybookInformationContract)
                        .Cast<StorybookInformationContract>()
                        .ToList()
                };
            }
        }

        /// <summary>
        /// Ranks item kinds for same-date sorting: events 0, messages 1, information 2. Any other
        /// IStorybookItemContract implementation throws NotImplementedException while GetItems is
        /// sorting.
        /// </summary>
        private int OrderByStorybookType(IStorybookItemContract storybookItemContract)
        {
            if (storybookItemContract is StorybookEventContract)
            {
                return 0;
            }

            if (storybookItemContract is StorybookMessageContract)
            {
                return 1;
            }

            if (storybookItemContract is StorybookInformationContract)
            {
                return 2;
            }

            throw new NotImplementedException();
        }


        /// <summary>
        /// Deploys a message by setting its date through UpdateMessageDate with IsMessageDeployment
        /// set, and then records the sent level and the id of the message that was sent. The date
        /// change and the entity edit happen in one transaction, so a rejected date leaves the
        /// message unchanged.
        /// </summary>
        public async Task<SetSimulationMessageDateResultContract> DeployMessage(SimulationMessageDeploymentDto simulationMessageDeployment, Guid messageId)
        {
            using var scope = _dataContextProvider.CreateTransactionScope();
            // UpdateMessageDate also raises the change notification on success; this happens
            // inside the transaction, before the commit.
            var changeDateResult = await UpdateMessageDate(new SetSimulationMessageDateContract
            {
                Id = simulationMessageDeployment.Id,
                MissionId = simulationMessageDeployment.MissionId,
                Date = simulationMessageDeployment.Date,
                ConfirmedValidationResults = simulationMessageDeployment.ConfirmedValidationResults,
                IsMessageDeployment = true
            });

            // On a rejected date, the transaction is rolled back and the rejection is raised as a
            // validation error on the Date member instead of being returned.
            if (!changeDateResult.Success)
            {
                await scope.RollbackAsync();

                // Picks one translation key for the client: results with IsError true sort first,
                // so an error beats a warning. If there are no validation results, the key is
                // null.
                throw new ValidationErrorException(new ValidationError()
                {
                    MemberName = nameof(SimulationMessageDeploymentDto.Date),
                    ClientMessage = new TranslatedClientMessage(
                        changeDateResult.ValidationResults?
                            .OrderByDescending(x => x.IsError)
                            .Select(x => x.Result.TranslationKey)
                            .FirstOrDefault())
                });
            }

            // The message is loaded again after the scheduler call, so the level and message id
            // are applied on top of the date the scheduler stored.
            var simulationMessage = await _simulationMessageRepository.GetSingleByIdAsync(simulationMessageDeployment.Id);

            simulationMessage.LevelOfSentMessage = simulationMessageDeployment.Level;
            // Setting MessageId marks the message as sent; UpdateStatus refuses to change the
            // status of a message that has no MessageId.
            simulationMessage.MessageId = messageId;

            await _simulationMessageRepository.UpdateAsync(simulationMessage);

            // The commit covers both the scheduler's date change and this update.
            await scope.CommitAsync();
            return changeDateResult;
        }

        /// <summary>
        /// Returns one contract for every value of SimulationItemColorEnum, in the order EnumHelper
        /// yields them.
        /// </summary>
        public List<SimulationItemColorEnumContract> GetAvailableColors()
        {
            return EnumHelper.GetEnumValues<SimulationItemColorEnum>()
                .Select(x => new SimulationItemColorEnumContract(x))
                .ToList();
        }

        /// <summary>
        /// Returns one image contract for every value of SimulationMessageGradeEnum.
        /// </summary>
        public List<EnumImageContract<SimulationMessageGradeEnum>> GetAvailableGrades()
        {
            return EnumHelper.GetEnumValues<SimulationMessageGradeEnum>()
                .Select(x => new EnumImageContract<SimulationMessageGradeEnum>(x))
                .ToList();
        }

        /// <summary>
        /// Changes the status only of a message that has been sent, meaning its MessageId is set.
        /// The mission id is read inside the scope so the notification can be sent after the scope
        /// closes.
        /// </summary>
        public async Task<EnumContract<SimulationMessageStatusEnum>> UpdateStatus(UpdateStorybookMessageStatusContract contract)
        {
            Guid missionId;
            using (_dataContextProvider.CreateSharedDataContextScope())
            {
                var message = await _simulationMessageRepository.GetSingleByIdAsync(contract.Id);
                // A message that was never deployed has no MessageId, so status changes are
                // rejected with a translated validation error.
                if (!message.MessageId.HasValue)
                {
                    throw new ValidationErrorException(new ValidationError()
                    {
                        MemberName = nameof(message.IsJoker),
                        ClientMessage = new TranslatedClientMessage("StorybookUpdateMessageStatus_MesageWasNotSent"),
                    });
                }

                message.Status = contract.Status;
                missionId = message.MissionId;
                await _simulationMessageRepository.UpdateAsync(message);
            }

            // Runs only after the update succeeded; an exception above skips the notification.
            await _storybookChangeNotifier.Notify(new StorybookChangeEvent
            {
                ActionType = ActionTypeEnum.Update,
                MissionId = missionId
            });

            // Echoes the requested status rather than re-reading the entity.
            return new EnumContract<SimulationMessageStatusEnum>(contract.Status);
        }

        /// <summary>
        /// Sets or clears the colour of a message, event or information item chosen by
        /// contract.Type; a null Color clears the stored colour. If the type matches none of the
        /// three cases, nothing is updated and the notification carries Guid.Empty as the mission
        /// id.
        /// </summary>
        public async Task<SimulationItemColorEnumContract> UpdateColor(UpdateStorybookItemColorContract contract)
        {
            Guid? missionId = null;
            using (_dataContextProvider.CreateSharedDataContextScope())
            {
                switch (contract.Type)
                {
                    case SimulationItemTypeEnum.Message:
                        var message = await _simulationMessageRepository.GetSingleByIdAsync(contract.Id);
                        message.Color = contract.Color != null ? contract.Color.Value : null;
                        missionId = message.MissionId;
                        await _simulationMessageRepository.UpdateAsync(message);
                        break;
                    case SimulationItemTypeEnum.Event:
                        var @event = await _simulationEventRepository.GetSingleByIdAsync(contract.Id);
                        @event.Color = contract.Color != null ? contract.Color.Value : null;
                        missionId = @event.MissionId;
                        await _simulationEventRepository.UpdateAsync(@event);
                        break;
                    case SimulationItemTypeEnum.Information:
                        var information = await _simulationInformationRepository.GetSingleByIdAsync(contract.Id);
                        information.Color = contract.Color != null ? contract.Color.Value : null;
                        missionId = information.MissionId;
                        await _simulationInformationRepository.UpdateAsync(information);
                        break;
                }
            }

            await _storybookChangeNotifier.Notify(new StorybookChangeEvent
            {
                ActionType = ActionTypeEnum.Update,
                MissionId = missionId ?? Guid.Empty
            });

            // Returns an empty colour contract when the colour was cleared, otherwise a contract
            // for the new colour.
            return contract.Color != null ? new SimulationItemColorEnumContract(contract.Color.Value) : new SimulationItemColorEnumContract();
        }

        /// <summary>
        /// Grades apply to messages only. Unlike the other updates, the notification is sent while
        /// the shared scope is still open.
        /// </summary>
        public async Task<EnumImageContract<SimulationMessageGradeEnum>> UpdateGrade(UpdateStorybookItemGradeContract contract)
        {
            using (_dataContextProvider.CreateSharedDataContextScope())
            {
                var message = await _simulationMessageRepository.GetSingleByIdAsync(contract.Id);
                message.Grade = contract.Grade;
                await _simulationMessageRepository.UpdateAsync(message);

                await _storybookChangeNotifier.Notify(new StorybookChangeEvent
                {
                    ActionType = ActionTypeEnum.Update,
                    MissionId = message.MissionId
                });
            }

            return new EnumImageContract<SimulationMessageGradeEnum>(contract.Grade);
        }

        /// <summary>
        /// Stores free-text change request notes on one item; SendChangeRequestsToTemplate later
        /// copies these non-empty notes to the source items. contract.Type must be Message, Event
        /// or Information: for any other value missionId stays null, and reading missionId.Value
        /// throws InvalidOperationException after the scope closes.
        /// </summary>
        public async Task<OperationResultContract> UpdateChangeRequest(UpdateStorybookItemChangeRequestContract contract)
        {
            Guid? missionId = null;
            using (_dataContextProvider.CreateSharedDataContextScope())
            {
                switch (contract.Type)
                {
                    case SimulationItemTypeEnum.Message:
                        var message = await _simulationMessageRepository.GetSingleByIdAsync(contract.Id);
                        message.ChangeRequest = contract.ChangeRequest;
                        missionId = message.MissionId;
                        await _simulationMessageRepository.UpdateAsync(message);
                        break;
                    case SimulationItemTypeEnum.Event:
                        var @event = await _simulationEventRepository.GetSingleByIdAsync(contract.Id);
                        @event.ChangeRequest = contract.ChangeRequest;
                        missionId = @event.MissionId;
                        await _simulationEventRepository.UpdateAsync(@event);
                        break;
                    case SimulationItemTypeEnum.Information:
                        var information = await _simulationInformationRepository.GetSingleByIdAsync(contract.Id);
                        information.ChangeRequest = contract.ChangeRequest;
                        missionId = information.MissionId;
                        await _simulationInformationRepository.UpdateAsync(information);
                        break;
                }
            }

            await _storybookChangeNotifier.Notify(new StorybookChangeEvent
            {
                ActionType = ActionTypeEnum.Update,
                MissionId = missionId.Value
            });

            return new OperationResultContract();
        }

        /// <summary>
        /// Schedules a joker event and turns it into a regular event, together with its joker
        /// messages that have no planned date. The scheduler call and the edits share one
        /// transaction. A scheduler failure is rolled back and returned, not thrown.
        /// </summary>
        public async Task<SetSimulationEventDateResultContract> UnlockJokerEvent(SetSimulationEventDateContract contract)
        {
            using var scope = _dataContextProvider.CreateTransactionScope();
            var result = await _simulationSchedulerService.SetEventDate(contract);
            if (!result.Success)
            {
                await scope.RollbackAsync();

                return result;
            }
            else
            {
                var simulationEvent = await _simulationEventRepository.GetSingleByIdAsync(contract.Id);
                // Only a joker event may be unlocked. The check runs after the scheduler has
                // accepted the date, and the exception leaves the transaction uncommitted.
                if (!simulationEvent.IsJoker)
                {
                    throw new ValidationErrorException(new ValidationError()
                    {
                        MemberName = nameof(simulationEvent.IsJoker),
                        ClientMessage = new TranslatedClientMessage("StorybookUnlockJokerEvent_EventIsNotJoker")
                    });
                }

                simulationEvent.IsJoker = false;

                // Only the event's messages without a planned date are moved; messages that
                // already have a date keep it and their joker flag.
                var messages = await _simulationMessageRepository.GetMany(x => x.SimulationEventId == contract.Id && x.PlannedDate == null).ToListAsync();
                foreach (var message in messages)
                {
                    // Each of these messages takes the event's timeline visibility and the event's
                    // new start date, so it appears together with the event.
                    message.IsVisibleInTimeline = simulationEvent.IsVisibleInTimeline;
                    message.PlannedDate = contract.StartDate;
                    message.IsJoker = false;
                    await _simulationMessageRepository.UpdateAsync(message);
                }

                await _simulationEventRepository.UpdateAsync(simulationEvent);

                await scope.CommitAsync();

                // The notification is sent after the commit, so listeners reload data that has
                // already been saved.
                await _storybookChangeNotifier.Notify(new StorybookChangeEvent
                {
                    ActionType = ActionTypeEnum.Update,
                    MissionId = contract.MissionId
                });

                return result;
            }
        }

        /// <summary>
        /// Message version of UnlockJokerEvent: it sets the date through the scheduler and then
        /// clears IsJoker on the message, all in one transaction. There are no dependent items to
        /// move.
        /// </summary>
        public async Task<SetSimulationMessageDateResultContract> UnlockJokerMessage(SetSimulationMessageDateContract contract)
        {
            using var scope = _dataContextProvider.CreateTransactionScope();
            var result = await _simulationSchedulerService.SetMessageDate(contract);
            if (!result.Success)
            {
                await scope.RollbackAsync();

                return result;
            }
            else
            {
                var simulationMessage = await _simulationMessageRepository.GetSingleByIdAsync(contract.Id);
                // The scheduler has already accepted the date at this point; a message that is not
                // a joker throws, and the transaction is not committed.
                if (!simulationMessage.IsJoker)
                {
                    throw new ValidationErrorException(new ValidationError()
                    {
                        MemberName = nameof(simulationMessage.IsJoker),
                        ClientMessage = new TranslatedClientMessage("StorybookUnlockMessageEvent_MessageIsNotJoker")
                    });
                }

                simulationMessage.IsJoker = false;
                await _simulationMessageRepository.UpdateAsync(simulationMessage);
                await scope.CommitAsync();

                await _storybookChangeNotifier.Notify(new StorybookChangeEvent
                {
                    ActionType = ActionTypeEnum.Update,
                    MissionId = contract.MissionId
                });

                return result;
            }
        }

        /// <summary>
        /// Scheduler failures are returned to the caller unchanged and raise no notification; only
        /// a successful date change notifies the mission.
        /// </summary>
        public async Task<SetSimulationEventDateResultContract> UpdateEventDate(SetSimulationEventDateContract contract)
        {
            var result = await _simulationSchedulerService.SetEventDate(contract);

            if (result.Success)
            {
                await _storybookChangeNotifier.Notify(new StorybookChangeEvent
                {
                    ActionType = ActionTypeEnum.Update,
                    MissionId = contract.MissionId
                });
            }

            return result;
        }

        /// <summary>
        /// Also used by DeployMessage, which relies on the returned Success flag and on the
        /// ValidationResults.
        /// </summary>
        public async Task<SetSimulationMessageDateResultContract> UpdateMessageDate(SetSimulationMessageDateContract contract)
        {
            var result = await _simulationSchedulerService.SetMessageDate(contract);

            if (result.Success)
            {
                await _storybookChangeNotifier.Notify(new StorybookChangeEvent
                {
                    ActionType = ActionTypeEnum.Update,
                    MissionId = contract.MissionId
                });
            }

            return result;
        }

        /// <summary>
        /// Same pattern for information items: the scheduler decides, and only success notifies.
        /// </summary>
        public async Task<SetSimulationInformationDateResultContract> UpdateInformationDate(SetSimulationInformationDateContract contract)
        {
            var result = await _simulationSchedulerService.SetInformationDate(contract);

            if (result.Success)
            {
                await _storybookChangeNotifier.Notify(new StorybookChangeEvent
                {
                    ActionType = ActionTypeEnum.Update,
                    MissionId = contract.MissionId
                });
            }

            return result;
        }

        /// <summary>
        /// For one mission, copies every non-empty change request from its messages, events and
        /// information items onto the items they were copied from, found through the
        /// Source...IdValue ids. Each copy is stamped with the user and the current UTC time. Any
        /// existing text on the source item is overwritten, not appended. All edits go through one
        /// context and are saved with a single SaveChanges at the end.
        /// </summary>
        public async Task SendChangeRequestsToTemplate(Guid missionId, string userName)
        {
            using DataEntitiesContext context = _dataContextProvider.Get();
            // Both null and empty change requests are filtered out in the query, so only items
            // that carry a note are processed.
            var messages = context.SimulationMessages
                .Where(x => x.MissionId == missionId && !string.IsNullOrEmpty(x.ChangeRequest))
                .ToList();
            var events = context.SimulationEvents
               .Where(x => x.MissionId == missionId && !string.IsNullOrEmpty(x.ChangeRequest))
               .ToList();
            var informations = context.SimulationInformation
               .Where(x => x.MissionId == missionId && !string.IsNullOrEmpty(x.ChangeRequest))
               .ToList();

            if (messages == null || events == null || informations == null)
            {
                return;
            }

            foreach (var message in messages)
            {
                // Items with no source id were not copied from another item and are skipped.
                if (message.SourceSimulationMessageIdValue == null)
                {
                    continue;
                }

                // Looks up the source by id in the same context, so the edit below is tracked and
                // saved by the final SaveChanges.
                var templateMessage = context.SimulationMessages
                    .FirstOrDefault(x => x.Id == message.SourceSimulationMessageIdValue.Value);

                // A source id that no longer matches an item is skipped without error.
                if (templateMessage == null)
                {
                    continue;
                }

                templateMessage.ChangeRequest = GetChangeRequestTextToSendToTemplate(userName, message.ChangeRequest);
            }

            // Same lookup for events; the source must be another SimulationEvent.
            foreach (var @event in events)
            {
                if (@event.SourceSimulationEventIdValue == null)
                {
                    continue;
                }

                var templateMessage = context.SimulationEvents
                    .FirstOrDefault(x => x.Id == @event.SourceSimulationEventIdValue.Value);

                if (templateMessage == null)
                {
                    continue;
                }

                templateMessage.ChangeRequest = GetChangeRequestTextToSendToTemplate(userName, @event.ChangeRequest);
            }

            // Same lookup for information items, matched by SourceSimulationInformationIdValue.
            foreach (var information in informations)
            {
                if (information.SourceSimulationInformationIdValue == null)
                {
                    continue;
                }

                var templateInformation = context.SimulationInformation
                    .FirstOrDefault(x => x.Id == information.SourceSimulationInformationIdValue.Value);

                if (templateInformation == null)
                {
                    continue;
                }

                templateInformation.ChangeRequest = GetChangeRequestTextToSendToTemplate(userName, information.ChangeRequest);
            }

            // One save persists every source item changed in the three loops; if no item matched,
            // there is nothing to save.
            context.SaveChanges();
        }

        /// <summary>
        /// Builds the text stored on a source item: the user name, a colon, the UTC date and time
        /// using the DateTimeConsts formats, the literal "(UTC)", a newline, and then the original
        /// request. For example, user "ops" and request "shorten" give "ops: &lt;date&gt;
        /// &lt;time&gt; (UTC)" on the first line and "shorten" on the second. DateTime.UtcNow is
        /// read separately for the date and the time.
        /// </summary>
        public string GetChangeRequestTextToSendToTemplate(string userName, string changeRequest)
        {
            return $"{userName}: {DateTime.UtcNow.ToString(global::Common.DateTimeCommon.DateTimeConsts.DATE_FORMAT)} {DateTime.UtcNow.ToString(global::Common.DateTimeCommon.DateTimeConsts.TIME_FORMAT)} (UTC)\n{changeRequest}";
        }
    }
}
