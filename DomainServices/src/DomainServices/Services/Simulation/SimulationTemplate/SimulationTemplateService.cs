/*
 * Builds the data for a simulation template grid. GetSimulationTemplate loads the mission and
 * works out the displayed period and default times for a new row. It fills the lookup lists
 * through the subservice, then gathers the mission's messages, events and informations, filtered
 * by optional search text and selected day. These are merged into one time-ordered list in which
 * each event's linked messages sit directly below it. GetSimulationBasicContract separately
 * confirms that an id belongs to a template or simulation and reports its creator and whether it
 * is a template. One result contract is filled step by step and handed to the item builders, so
 * the lookup lists must be set before the items are built.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using DomainServices.Contracts.Common;

namespace DomainServices.Services.Simulation.SimulationTemplate
{
    /// <summary>
    /// Holds no state of its own beyond the injected services, so each call works only on the
    /// repositories, the session manager, the settings provider and the contract objects it
    /// creates.
    /// </summary>
    internal class SimulationTemplateService : ISimulationTemplateService
    {
        private readonly IRepository<Mission> missionRepository;
        private readonly IUserSessionManager userSessionManager;
        private readonly IRepository<SimulationMessage> simulationMessageRepository;
        private readonly IRepository<SimulationEvent> simulationEventRepository;
        private readonly IRepository<SimulationInformation> simulationInformationRepository;
        /// <summary>
        /// Supplies the lookup lists, such as priorities, message types, senders, receivers and
        /// roles. It also resolves the per-item selections out of those lists while items are
        /// mapped in memory.
        /// </summary>
        private readonly ISimulationTemplateSubservice simulationTemplateSubservice;
        private readonly ISiteSettingsProvider siteSettingsProvider;


        public SimulationTemplateService(
            IRepository<Mission> missionRepository,
            IRepository<SimulationMessage> simulationMessageRepository,
            IRepository<SimulationEvent> simulationEventRepository,
            IRepository<SimulationInformation> simulationInformationRepository,
            IUserSessionManager userSessionManager,
            ISimulationTemplateSubservice simulationTemplateSubservice,
            ISiteSettingsProvider siteSettingsProvider)
        {
            this.missionRepository = missionRepository;
            this.simulationMessageRepository = simulationMessageRepository;
            this.simulationEventRepository = simulationEventRepository;
            this.simulationInformationRepository = simulationInformationRepository;
            this.userSessionManager = userSessionManager;
            this.simulationTemplateSubservice = simulationTemplateSubservice;
            this.siteSettingsProvider = siteSettingsProvider;
        }

        public async Task<GetSimulationTemplateContract> GetSimulationTemplate(GetSimulationTemplateSearchContract searchContract)
        {
            var userSession = await userSessionManager.GetCurrentUserSession();

            // The search contract's SimulationTemplateId is matched against the mission Id, so the
            // template is itself a Mission row.
            var missionSimulation = await missionRepository.GetSingleAsync(s => s.Id == searchContract.SimulationTemplateId);
            var days = simulationTemplateSubservice.CalculateSimulationTemplateDays(searchContract, missionSimulation);

            // When SimulationStartDate is null, GetValueOrDefault passes DateTime.MinValue. The
            // default row time then falls at midnight of that value, or of the selected day.
            var defaultDateTime = GetDefaultDateTime(searchContract.SelectedDate, missionSimulation.SimulationStartDate.GetValueOrDefault());

            // Only the MessageTotalLimitInMegabytes part of the setting is kept. It is wrapped
            // into the contract further down.
            var maximumAttachmentSizeFromLocalDriveInMegabytes =
                    (await siteSettingsProvider.GetValueAsync(v => v.MaximumAttachmentSizeFromLocalDriveDatabaseSetting))
                    .MessageTotalLimitInMegabytes;

            // Start and end of the period follow the selected day when one is given, and otherwise
            // the simulation's own start and duration.
            var contract = new GetSimulationTemplateContract()
            {
                StartDateTime = GetStartDateTimeForPeriod(searchContract, missionSimulation),
                EndDateTime = GetEndDateTimeForPeriod(searchContract, missionSimulation),
                Days = days,
                MessagePriorities = simulationTemplateSubservice.GetSimulationMessagePriorities(),
                EventPriorities = simulationTemplateSubservice.GetSimulationEventPriorities("")
            };

            // These lists are set before InitSimulationTemplateItems runs, because the item
            // builders receive this same contract when they resolve each item's priority and
            // message type.
            contract.MessageTypes = await simulationTemplateSubservice.GetSimulationMessageTypes();
            contract.Senders = await simulationTemplateSubservice.GetSenders(searchContract.SimulationTemplateId, userSession);
            contract.Receivers = await simulationTemplateSubservice.GetReceivers(searchContract.SimulationTemplateId, userSession);
            contract.ResponsibleRoles = await simulationTemplateSubservice.GetResponsibleRoles(searchContract.SimulationTemplateId);
            contract.SimulationItemType = SimulationItemTypeEnum.Message;
            // Gives the event list that messages can be linked to, filtered to the selected day in
            // the same way as the event rows.
            contract.Events = await GetEventsForMessage(searchContract);

            // Prefilled row for entering a new item: all start times use the default time, and the
            // event end is one hour later. For example, a default of 08:30 gives an event window
            // of 08:30 to 09:30.
            contract.EmptyRow = new GetSimulationTemplateItemContract
            {
                SimulationItemType = SimulationItemTypeEnum.Message,
                Level = 1,
                MessageDateTime = defaultDateTime,
                InformationDateTime = defaultDateTime,
                StartEventDateTime = defaultDateTime,
                EndEventDateTime = defaultDateTime.AddHours(1),
            };

            contract.MaximumAttachmentSizeFromLocalDrive = new MaximumAttachmentSizeFromLocalDriveContract(maximumAttachmentSizeFromLocalDriveInMegabytes);

            // Runs last, because it reads the lookup lists assigned above and then sets
            // contract.Items.
            await InitSimulationTemplateItems(searchContract, contract);

            return contract;
        }

        public async Task<SimulationBasicContract> GetSimulationBasicContract(Guid id)
        {
            // SingleAsync throws when the id matches no mission, or when the mission is neither a
            // template nor a simulation. Callers therefore get an exception rather than null for
            // other mission categories.
            var missionData = await missionRepository.GetMany(s => s.Id == id)
                                                            .Where(s => s.MissionCategory == MissionCategoryEnum.SimulationTemplate || s.MissionCategory == MissionCategoryEnum.Simulation)
                                                            .Select(s => new
                                                            {
                                                                s.Id,
                                                                s.MissionCategory,
                                                                s.CreatorUserId,
                                                                s.IsElsTakenover,
                                                                s.IsLocked,
                                                                s.MissionState,
                                                                s.DeleteDate
                                                            }).SingleAsync();

            // IsTemplate is true only for the SimulationTemplate category; a Simulation mission
            // yields false.
            var result = new SimulationBasicContract
            {
                CreatorUserId = missionData.CreatorUserId,
                IsTemplate = missionData.MissionCategory == MissionCategoryEnum.SimulationTemplate
            };

            return result;
        }

        /// <summary>
        /// Takes the calendar day from the selected date, or from the start date when none is
        /// selected. The hour and minute always come from the simulation start, and seconds are cut
        /// to zero. For example, a selected day with a start of 08:30:45 gives that day at
        /// 08:30:00.
        /// </summary>
        private DateTime GetDefaultDateTime(DateTime? selectedDate, DateTime simulationStartDate)
        {
            var defaultDate = selectedDate ?? simulationStartDate;
            return new DateTime(defaultDate.Year, defaultDate.Month, defaultDate.Day, simulationStartDate.Hour, simulationStartDate.Minute, 0);
        }

        /// <summary>
        /// With a selected date the end is that value plus 23 hours, which is 23:00 of the same day
        /// when the date is at midnight. Without one, the end is the start plus the duration, cut
        /// back to midnight of that day. For example, a start at 18:00 with a duration of 10 hours
        /// ends at 04:00 next day, which becomes that next day's midnight. Both SimulationStartDate
        /// and SimulationDurationInHours must be set in that case, otherwise .Value throws.
        /// </summary>
        private DateTime GetEndDateTimeForPeriod(GetSimulationTemplateSearchContract searchContract, Mission missionSimulation)
        {
            var result = searchContract.SelectedDate.HasValue
                ? searchContract.SelectedDate.GetValueOrDefault().AddHours(23)
                : missionSimulation.SimulationStartDate.Value.AddHours(missionSimulation.SimulationDurationInHours!.Value).Date;

            return result;
        }

        /// <summary>
        /// The selected date is used exactly as passed, with no truncation. Only the simulation
        /// start is cut to midnight.
        /// </summary>
        private DateTime GetStartDateTimeForPeriod(GetSimulationTemplateSearchContract searchContract, Mission missionSimulation)
        {
            var result = searchContract.SelectedDate.HasValue
                ? searchContract.SelectedDate.GetValueOrDefault()
                : missionSimulation.SimulationStartDate.Value.Date;

            return result;
        }

        /// <summary>
        /// The projection goes straight into SimulationMessageEventContract, so the day filter
        /// below runs against the projected StartDate, EndDate and IsJoker fields.
        /// </summary>
        private async Task<List<SimulationMessageEventContract>> GetEventsForMessage(GetSimulationTemplateSearchContract searchContract)
        {
            var query = simulationEventRepository.GetMany(x => x.MissionId == searchContract.SimulationTemplateId)
                     .Select(x =>
                     new SimulationMessageEventContract
                     {
                         Id = x.Id,
                         Title = x.Title,
                         StartDate = x.StartDate,
                         EndDate = x.EndDate,
                         ShowInTimeline = x.IsVisibleInTimeline,
                         IsJoker = x.IsJoker,
                     }).AsQueryable();

            // An event qualifies when the selected day lies within its start and end days, both
            // ends inclusive. Joker events qualify on any day.
            if (searchContract.SelectedDate.HasValue)
                query = query.Where(s => (s.StartDate.Value.Date <= searchContract.SelectedDate.Value.Date && searchContract.SelectedDate.Value.Date <= s.EndDate.Value.Date) || s.IsJoker);

            return await query.ToListAsync();
        }

        /// <summary>
        /// The three item kinds are loaded one after another, each already filtered and sorted
        /// within its kind, before they are merged.
        /// </summary>
        private async Task InitSimulationTemplateItems(GetSimulationTemplateSearchContract searchContract, GetSimulationTemplateContract contract)
        {
            var messages = await GetMessages(searchContract, contract);
            var events = await GetEvents(searchContract, contract);
            var informations = await GetInformations(searchContract, contract);

            // Union keeps messages first, then events, then informations. OrderBy on DateTime is
            // stable, so items with equal times keep that order and their per-kind sort order.
            var items = messages.Union(events).Union(informations).OrderBy(x => x.DateTime).ToList();
            OrderSimulationItems(items);

            contract.Items = items;
        }

        /// <summary>
        /// Works on the list in place. Each event is followed directly by the messages whose
        /// EventId equals the event's Id, sorted by DateTime. A message whose event is not in the
        /// list stays where the time sort put it.
        /// </summary>
        private void OrderSimulationItems(List<GetSimulationTemplateItemContract> items)
        {       
            // Iterates a snapshot copy, because the loop removes and inserts items in the live
            // list, and changing a List while enumerating it would throw.
            foreach (var item in items.ToList())
            {
                if (item.SimulationItemType != SimulationItemTypeEnum.Event)
                    continue;

                // The linked messages are taken wherever they sit, before or after the event, so
                // the event's index is looked up only after they are removed.
                var moveToBottomItems = items.ToList().Where(s => s.SimulationItemType == SimulationItemTypeEnum.Message && s.EventId == item.Id).ToList();
                foreach (var move in moveToBottomItems)
                {
                    items.Remove(move);
                }

                // Example: [M1 linked to E at 09:00, E at 10:00, M2 unlinked at 11:00]. Removing
                // M1 gives [E, M2], E is at index 0, and inserting at 1 gives [E, M1, M2].
                items.InsertRange(items.IndexOf(item) + 1, moveToBottomItems.OrderBy(x => x.DateTime));
            }
        }

        private async Task<List<GetSimulationTemplateItemContract>> GetEvents(GetSimulationTemplateSearchContract searchContract, GetSimulationTemplateContract contract)
        {
            // Projects only the columns needed, so the filters below are translated against this
            // reduced shape before anything is loaded.
            var query = simulationEventRepository.GetMany(x => x.MissionId == searchContract.SimulationTemplateId)
                .Select(x => new
                {
                    Id = x.Id,
                    Color = x.Color,
                    LocalNumber = x.LocalNumber,
                    GlobalNumber = x.GlobalNumber,
                    IsJoker = x.IsJoker,
                    Title = x.Title,
                    ChangeRequest = x.ChangeRequest,
                    StartDate = x.StartDate,
                    EndDate = x.EndDate,
                    ExpectedReaction = x.ExpectedReaction,
                    IsVisibleInTimeline = x.IsVisibleInTimeline,
                })
              .AsQueryable();

            // The search text matches either the event title or its expected reaction.
            if (!string.IsNullOrEmpty(searchContract.SearchText))
            {
                query = query.Where(s => s.Title.Contains(searchContract.SearchText) || s.ExpectedReaction.Contains(searchContract.SearchText));
            }

            if (searchContract.SelectedDate.HasValue)
            {
                // Uses the same inclusive day-range rule with the joker exception as
                // GetEventsForMessage, so the grid rows and the message event list agree for a
                // selected day.
                query = query.Where(s => (s.StartDate.Value.Date <= searchContract.SelectedDate.Value.Date && searchContract.SelectedDate.Value.Date <= s.EndDate.Value.Date) || s.IsJoker);
            }

            // The query executes here. The mapping below calls subservice methods and therefore
            // runs in memory on the loaded rows.
            var events = await query.ToListAsync();

            return events
                .Select(x => new GetSimulationTemplateItemContract
                {
                    Id = x.Id,
                    SimulationItemType = SimulationItemTypeEnum.Event,
                    Color = x.Color.HasValue ? new SimulationItemColorEnumContract(x.Color.Value) : null,
                    ShowInTimeline = x.IsVisibleInTimeline,

                    MessageType = simulationTemplateSubservice.GetSelectedMessageType(contract, SimulationItemTypeEnum.Event, null),
                    LocalNumber = x.LocalNumber,
                    GlobalNumber = x.GlobalNumber,
                    Priority = simulationTemplateSubservice.GetSelectedPriority(contract, SimulationItemTypeEnum.Event, null, x.IsJoker, x.LocalNumber),
                    EventDescription = x.Title,
                    Comment = x.ExpectedReaction,
                    ChangeRequest = x.ChangeRequest,

                    StartEventDateTime = x.StartDate,
                    EndEventDateTime = x.EndDate,

                    EventPrioritiesInEditMode = simulationTemplateSubservice.GetSimulationEventPriorities(x.LocalNumber)
                })
                .OrderBy(s => s.Headline)
                .ThenBy(s => s.EventDescription)
                .ToList();
        }

        private async Task<List<GetSimulationTemplateItemContract>> GetInformations(GetSimulationTemplateSearchContract searchContract, GetSimulationTemplateContract contract)
        {
            // Informations have no joker flag, so the day filter below is a plain date match
            // without an exception.
            var query = simulationInformationRepository.GetMany(x => x.MissionId == searchContract.SimulationTemplateId)
                .Select(
                x => new
                {
                    Id = x.Id,
                    Color = x.Color,
                    Title = x.Title,
                    ChangeRequest = x.ChangeRequest,
                    PlannedDate = x.PlannedDate
                })
             .AsQueryable();

            if (!string.IsNullOrEmpty(searchContract.SearchText))
            {
                // The search text is checked only against the information title.
                query = query.Where(s => s.Title.Contains(searchContract.SearchText));
            }

            if (searchContract.SelectedDate.HasValue)
            {
                // Compares only the date part of PlannedDate, so any time on the selected day
                // matches.
                query = query.Where(s => s.PlannedDate.Date == searchContract.SelectedDate.Value.Date);
            }

            var informations = await query.ToListAsync();

            return informations
                .Select(x => new GetSimulationTemplateItemContract()
                {
                    Id = x.Id,
                    SimulationItemType = SimulationItemTypeEnum.Information,
                    Color = x.Color.HasValue ? new SimulationItemColorEnumContract(x.Color.Value) : null,
                    MessageType = simulationTemplateSubservice.GetSelectedMessageType(contract, SimulationItemTypeEnum.Information, null),
                    ChangeRequest = x.ChangeRequest,
                    Information = x.Title,
                    InformationDateTime = x.PlannedDate
                })
                .OrderBy(s => s.Information)
                .ToList();
        }

        private async Task<List<GetSimulationTemplateItemContract>> GetMessages(GetSimulationTemplateSearchContract searchContract, GetSimulationTemplateContract contract)
        {
            // Sender, receiver and responsible role are projected as small nested objects, or as
            // null when absent, so the related entities never load in full. HasAttachments is
            // computed by the query with Any instead of loading the attachments.
            var query = simulationMessageRepository.GetMany(x => x.MissionId == searchContract.SimulationTemplateId)
             .Select(
               x => new
               {
                   x.Id,
                   x.Color,
                   LocalNumber = x.Message!.LocalNumber,
                   GlobalNumber = x.Message!.GlobalNumber,
                   x.IsJoker,
                   x.Priority,
                   x.Title,
                   x.Text1,
                   x.Text2,
                   x.Text3,
                   x.ChangeRequest,
                   x.SimulationEventId,
                   Receiver = x.Receiver != null ? new { x.Receiver!.Id, x.Receiver!.Text, x.Receiver!.MissionResourceId, x.Receiver!.OrganogramAreaId, x.Receiver!.RoleId } : null,
                   Sender = x.Sender != null ? new { x.Sender!.Id, x.Sender!.Text, x.Sender!.MissionResourceId, x.Sender!.OrganogramAreaId, x.Sender!.RoleId } : null,
                   ResponsibleRole = x.ResponsibleRole != null ? new { x.ResponsibleRole!.Id, x.ResponsibleRole!.Name, x.ResponsibleRole!.ShortDescription } : null,
                   MessageDateTime = x.PlannedDate,
                   DateMessageCreated = (DateTime?)x.Message!.DateCreated,
                   x.ExpectedReaction,
                   x.IsVisibleInTimeline,
                   x.IsCompleted,
                   x.TransportWay,
                   x.MessageTypeId,
                   x.MapAddress,
                   x.MapLatitude,
                   x.MapLongitude,
                   HasAttachments = x.Attachments.Any()
               }).AsQueryable();

            if (!string.IsNullOrEmpty(searchContract.SearchText))
            {
                // A message matches when the search text appears in any of its three text fields
                // or in its title.
                query = query.Where(s => s.Text1.Contains(searchContract.SearchText) || s.Text2.Contains(searchContract.SearchText) || s.Text3.Contains(searchContract.SearchText) || s.Title.Contains(searchContract.SearchText));
            }

            if (searchContract.SelectedDate.HasValue)
            {
                // A message matches the selected day by the date of its planned time, and joker
                // messages match on every day.
                query = query.Where(s => s.MessageDateTime.Value.Date == searchContract.SelectedDate.Value.Date || s.IsJoker);
            }

            var messages = await query.ToListAsync();

            return messages
                .Select(x => new GetSimulationTemplateItemContract
                {
                    Id = x.Id,
                    SimulationItemType = SimulationItemTypeEnum.Message,
                    Color = x.Color.HasValue ? new SimulationItemColorEnumContract(x.Color.Value) : null,

                    Priority = simulationTemplateSubservice.GetSelectedPriority(contract, SimulationItemTypeEnum.Message, x.Priority, x.IsJoker, null),
                    MessageType = simulationTemplateSubservice.GetSelectedMessageType(contract, SimulationItemTypeEnum.Message, x.MessageTypeId),
                    Text1 = x.Text1,
                    Text2 = x.Text2,
                    Text3 = x.Text3,
                    Headline = x.Title,
                    LocalNumber = x.LocalNumber,
                    GlobalNumber = x.GlobalNumber,
                    EventId = x.SimulationEventId,
                    Comment = x.ExpectedReaction,
                    ShowInTimeline = x.IsVisibleInTimeline,
                    Completed = x.IsCompleted,
                    TransportWay = x.TransportWay.GetValueOrDefault(),
                    Level = 1,
                    ChangeRequest = x.ChangeRequest,
                    Sender = x.Sender != null ? simulationTemplateSubservice.GetSender(x.Sender.Id, x.Sender.MissionResourceId, x.Sender.OrganogramAreaId, x.Sender.RoleId, x.Sender.Text) : null,
                    Receiver = x.Receiver != null ? simulationTemplateSubservice.GetReceiver(x.Receiver.Id, x.Receiver.MissionResourceId, x.Receiver.OrganogramAreaId, x.Receiver.RoleId, x.Receiver.Text) : null,
                    ResponsibleRole = x.ResponsibleRole != null ? new SimulationMessageResponsibleRoleContrat { Id = x.ResponsibleRole.Id, Name = x.ResponsibleRole.Name, DropdownName = $"{x.ResponsibleRole.Name}: {x.ResponsibleRole.ShortDescription}" } : null,
                    HasAttachments = x.HasAttachments,
                    MessageDateTime = x.MessageDateTime,
                    MapAddress = x.MapAddress,
                    MapLatitude = x.MapLatitude,
                    MapLongitude = x.MapLongitude
                })
                .OrderBy(s => s.Headline)
                .ThenBy(s => s.Text1)
                .ThenBy(s => s.Text2)
                .ThenBy(s => s.Text3)
                .ToList();
        }
    }
}
