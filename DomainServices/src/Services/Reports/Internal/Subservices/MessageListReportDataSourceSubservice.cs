/*
 * Builds the data for a message list report. CreateReportDataSource reads a JSON filter, a
 * fallback role id and a list direction from the request parameters. The querying service for that
 * direction returns the message ids, and the repository then loads those messages with their
 * sender, receiver, attachment and mission data. GetMessageDto turns each message into a row
 * holding its group's receivers, localized date texts and timestamps marked with initials. When
 * every row is incoming or outgoing, the rows are also split into separate incoming and outgoing
 * lists. CreateReportDummyData instead returns ten generated rows.
 */
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainModel.Enums;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Querying;
using DomainServices.Interfaces.Reports.Internal.Subservices.Formatting;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Bogus;

namespace Services.Reports.Internal.Subservices
{
    [HighlightedClass]
    public class MessageListReportDataSourceSubservice : ReportDataSourceSubservice<MessageReportDto>
    {
        private readonly IRepository<Message> messagesRepository;
        private readonly IIncomingMessageQueryingService incomingMessageQueryingService;
        private readonly IOutgoingMessageQueryingService outgoingMessageQueryingService;
        private readonly INoteMessageQueryingService noteMessageQueryingService;
        private readonly IMessageReportFormatterService messageReportFormatterService;
        private readonly IMessageTypeTextFormatterService messageTypeTextFormatterService;
        private readonly ILocalizationProvider localizationProvider;
        private readonly IMessageHistoryService messageHistoryService;
        private readonly IPlannedMessageQueryingService plannedMessageQueryingService;
        /// <summary>
        /// The name of this field gives the parameter key "filterscontract" that holds the JSON
        /// filter.
        /// </summary>
        private MissionMessagesFilterContract filtersContract;
        private readonly string searchText;
        private readonly int messageListDirection;
        #region Ctor
        public override PermissionRightsEnum PrintPermition { get => PermissionRightsEnum.Messages_Print; }

        /// <summary>
        /// Resolves every dependency from the provider. With a null provider they all stay null, so
        /// only the dummy-data path works.
        /// </summary>
        public MessageListReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            if (serviceProvider != null)
            {
                messagesRepository = serviceProvider.GetRequiredService<IRepository<Message>>();
                incomingMessageQueryingService = serviceProvider.GetRequiredService<IIncomingMessageQueryingService>();
                outgoingMessageQueryingService = serviceProvider.GetRequiredService<IOutgoingMessageQueryingService>();
                noteMessageQueryingService = serviceProvider.GetRequiredService<INoteMessageQueryingService>();
                plannedMessageQueryingService = serviceProvider.GetRequiredService<IPlannedMessageQueryingService>();
                messageHistoryService = serviceProvider.GetRequiredService<IMessageHistoryService>();
                messageReportFormatterService = serviceProvider.GetRequiredService<IMessageReportFormatterService>();
                localizationProvider = serviceProvider.GetRequiredService<ILocalizationProvider>();
                messageTypeTextFormatterService = serviceProvider.GetRequiredService<IMessageTypeTextFormatterService>();
            }
        }
        #endregion

        public override MessageReportDto CreateReportDataSource(Dictionary<string, string> parameters)
        {
            if (parameters != null && CanPrint())
            {
                // Deserializes the filter from the "filterscontract" entry, which must be present
                // or the indexer throws.
                var filter = JsonConvert.DeserializeObject<MissionMessagesFilterContract>(parameters[nameof(filtersContract).ToLower()]);
                Guid? missionId = filter.MissionId;
                // The filter's RoleId wins. Only when it is null is the "roleid" parameter parsed,
                // and that parse throws if the key is missing or the text is not a GUID.
                Guid? roleId = (Guid?)filter.RoleId ?? new Guid(parameters[nameof(roleId).ToLower()]);
                if (!missionId.HasValue)
                {
                    throw new ArgumentNullException(nameof(missionId));
                }

                if (!roleId.HasValue)
                {
                    throw new ArgumentNullException(nameof(roleId));
                }
                int messageListDirection = 0;
                // The "messagelistdirection" key must exist. Text that does not parse leaves 0,
                // and so does "0" itself.
                int.TryParse(parameters[nameof(messageListDirection).ToLower()], out messageListDirection);
                // A value of 0 is read as Incoming. Any other number is cast to the enum
                // unchecked, and GetMessages rejects values it does not handle.
                messageListDirection = messageListDirection == 0 ? (int)MessageListDirectionEnum.Incoming : messageListDirection;
                // Blocks on the async pipeline: first ids, then entities, then rows.
                return GetMessageListData(missionId.Value, roleId.Value, (MessageListDirectionEnum)messageListDirection, filter).Result;
            }
            else
                throw new ForbiddenOperationException();
        }

        /// <summary>
        /// Loads the messages the filter selects and shapes them into the report. Rows keep the
        /// order returned by the entity query, not the order of messageIds.
        /// </summary>
        private async Task<MessageReportDto> GetMessageListData(Guid missionId, Guid roleId, MessageListDirectionEnum direction, MissionMessagesFilterContract filter)
        {
            var messageIds = await GetMessageIds(missionId, roleId, direction, filter);

            // Eager-loads every navigation property that GetMessageDto reads, so building a row
            // needs no further loads of these entities.
            List<Message> messagesFiltered = await messagesRepository.GetMany(a => messageIds.Contains(a.Id))
                    .Include(a => a.Sender).ThenInclude(a => a.Role)
                    .Include(a => a.Sender).ThenInclude(a => a.DepartmentStation)
                    .Include(a => a.Sender).ThenInclude(a => a.MissionResource)
                    .Include(a => a.Sender).ThenInclude(a => a.OrganogramArea)
                    .Include(a => a.Receiver).ThenInclude(a => a.Role)
                    .Include(a => a.Receiver).ThenInclude(a => a.DepartmentStation)
                    .Include(a => a.Receiver).ThenInclude(a => a.MissionResource)
                    .Include(a => a.Receiver).ThenInclude(a => a.OrganogramArea)
                    .Include(a => a.Attachments)
                    .Include(a => a.Mission)
                    .ToListAsync();

            List<MessageEntityReportDto> messages = new List<MessageEntityReportDto>();

            foreach (var item in messagesFiltered)
            {
                // Awaited one message at a time. Each call runs its own group query and history
                // lookups, so the cost grows with the number of messages.
                messages.Add(await GetMessageDto(item));
            }

            var messageReport = new MessageReportDto
            {
                Message = messages,
            };

            // The split runs only if every row is Outgoing or Incoming. If any row has another or
            // a null direction, both lists stay unset. For an empty list All is true, but there
            // are no groups, so both lists also stay unset.
            if (messages.All(a => a.Direction == (int)MessageDirectionEnum.Outgoing || a.Direction == (int)MessageDirectionEnum.Incoming))
            {
                // Grouping by direction yields at most two groups here. Any group that is not
                // Outgoing becomes the incoming list.
                foreach (var group in messages.GroupBy(a => a.Direction))
                {
                    if (group.Key == (int)MessageDirectionEnum.Outgoing)
                    {
                        messageReport.OutgoingMessage = group.ToList();
                    }
                    else
                    {
                        messageReport.IncomingMessage = group.ToList();
                    }
                }
            }

            return messageReport;
        }

        #region Services calls
        /// <summary>
        /// Reduces the querying result to message ids. A null result gives an empty array, so the
        /// entity query then returns nothing.
        /// </summary>
        private async Task<Guid[]> GetMessageIds(Guid missionId, Guid roleId, MessageListDirectionEnum direction, MissionMessagesFilterContract filter)
        {
            var messages = await GetMessages(missionId, roleId, direction, filter);

            if (messages != null)
                return messages.Messages.Select(x => x.Id).ToArray();
            else
                return Array.Empty<Guid>();
        }

        private async Task<GetMessagesContract> GetMessages(Guid missionId, Guid roleId, MessageListDirectionEnum direction, MissionMessagesFilterContract filter)
        {
            // Resets paging on the caller's filter object, a start at 0 with no stop index, so the
            // querying service is not limited to one page.
            filter.StopIndex = null;
            filter.StartIndex = 0;
            // Picks the querying service by direction. Any other enum value throws
            // ArgumentOutOfRangeException, with the text passed as the parameter name.
            return direction switch
            {
                MessageListDirectionEnum.Incoming => await incomingMessageQueryingService.Get(filter),
                MessageListDirectionEnum.Outgoing => await outgoingMessageQueryingService.Get(filter),
                MessageListDirectionEnum.Notes => await noteMessageQueryingService.Get(filter),
                MessageListDirectionEnum.Planned => await plannedMessageQueryingService.Get(filter),
                _ => throw new ArgumentOutOfRangeException("MessageListDirectionEnum value not provided"),
            };
        }
        #endregion

        #region Calculations

        /// <summary>
        /// Builds one report row. The receiver lists come from every non-hidden message sharing
        /// this message's group key and category, because each receiver is stored on its own
        /// message of the group.
        /// </summary>
        private async Task<MessageEntityReportDto> GetMessageDto(Message message)
        {
            var messagesFromGroup = await GetMessagesFromGroupAndCategory(message.MessageGroupKey, message.Category).Include(a => a.Receiver).ToListAsync();
            // Messages without a receiver are skipped, and IsCC splits the rest into direct and
            // copy receivers.
            var notCcReceivers = messagesFromGroup.Where(a => a.Receiver != null && a.Receiver.IsCC == false).Select(a => a.Receiver.Text).ToList();
            var ccReceivers = messagesFromGroup.Where(a => a.Receiver != null && a.Receiver.IsCC).Select(a => a.Receiver.Text).ToList();
            var IncomingDateWithInitials = string.Empty;
            var ViewedStatusWithInitials = string.Empty;
            var CompleteStatusWithInitials = string.Empty;

            var initials = messageHistoryService.GetInitials(message.Id);
            var entityHistory = messageHistoryService.GetMessageHistory(message.Id);

            // Only outgoing messages with a send date get the sent time marked with initials.
            if (message.DateSent != null && message.Direction is MessageDirectionEnum.Outgoing)
            {
                IncomingDateWithInitials = DateTimeHelper.GetLocalDateTimeUserAbbreviation((DateTime)message.DateSent, initials);
            }
            // Only verbal incoming messages get view and completion stamps. Both use the history's
            // DateModified, so when both apply they show the same time. A null history leaves both
            // empty.
            if (message.Direction is MessageDirectionEnum.Incoming && message.TransportWay == MessageTransportWayEnum.Verbal)
            {
                if (entityHistory != null && entityHistory.ViewStatus != MessageViewStatusEnum.None)
                {
                    ViewedStatusWithInitials = DateTimeHelper.GetLocalDateTimeUserAbbreviation(entityHistory.DateModified, initials);
                }
                if (entityHistory != null && entityHistory.Status == MessageStatusEnum.Completed)
                {
                    CompleteStatusWithInitials = DateTimeHelper.GetLocalDateTimeUserAbbreviation(entityHistory.DateModified, initials);
                }
            }

            return new MessageEntityReportDto
            {
                Direction = (int?)message.Direction,
                Accuracy = (int)message.Accuracy,
                From = message.Sender?.Text,
                MissionNr = $"{message.Mission?.StartDate:yyyy} - {message.Mission?.YearId}",
                MsgNumber = !string.IsNullOrEmpty(message.GlobalNumber) ? message.GlobalNumber : message.LocalNumber,
                PriorityString = messageReportFormatterService.GetEnumAsString<MessagePriorityEnum>(message.Priority),
                ReceiversString = string.Join(", ", notCcReceivers),
                ReceiversCcString = string.Join(",", ccReceivers),
                DateTimeAsString = DateTimeHelper.FormatDateTime(message.DateSent, localizationProvider.GetUiCulture()),
                DateAsString = DateTimeHelper.FormatDate(message.DateSent, localizationProvider.GetUiCulture()),
                TimeAsString = DateTimeHelper.FormatTime(message.DateSent, localizationProvider.GetUiCulture()),
                FromUserRole = message.Sender?.Role?.Name,
                MessageTypeName = messageTypeTextFormatterService.GetText(message.Category, message.MessageType, message.MessageSubType),
                OldMessageText = "",
                TransportWayTranslated = message.TransportWay.ToString(),
                Text = message.Text,
                TransportWay = (int)message.TransportWay,
                SenderId = message.Sender?.Id,
                IncomingDateWithInitials = IncomingDateWithInitials,
                ViewedStatusWithInitials = ViewedStatusWithInitials,
                CompleteStatusWithInitials = CompleteStatusWithInitials,
                Attachments = message.Attachments?.Select(q => q.Name).ToList(),
            };
        }

        /// <summary>
        /// Returns a query that is not yet run. The caller adds the Receiver include and runs it.
        /// Hidden messages are left out.
        /// </summary>
        private IQueryable<Message> GetMessagesFromGroupAndCategory(Guid messageGroupKey, MessageCategoryEnum messageCategory)
        {
            return messagesRepository.GetMany(a => a.MessageGroupKey == messageGroupKey
                                                   && a.Category == messageCategory
                                                   && a.Status != MessageStatusEnum.Hidden);
        }

        #endregion

        #region Dummy
        /// <summary>
        /// Ignores the parameters. It sets a generated mission with category Mission on the
        /// inherited Mission property and returns ten generated rows. The incoming and outgoing
        /// lists are left unset.
        /// </summary>
        public override MessageReportDto CreateReportDummyData(Dictionary<string, string> parameters)
        {
            var missionFaker = new DefaultFaker<Mission>();
            var mission = missionFaker.Generate();
            mission.MissionCategory = MissionCategoryEnum.Mission;
            this.Mission = mission;

            var messageEntityReportDtoFaker = new DefaultFaker<MessageEntityReportDto>();
            var messageEntityReportDto = messageEntityReportDtoFaker.Generate(10);

            var messageListReportDataSource = new MessageReportDto
            {
                Message = messageEntityReportDto
            };


            return messageListReportDataSource;
        }
        #endregion
    }
}
