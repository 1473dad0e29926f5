/*
 * Builds the data source for a report on a single message. CreateReportDataSource reads a message
 * id and a wait flag from the parameters, checks the print right, and blocks on GetMessageData.
 * GetMessageData loads the message with its related entities, optionally retrying until the
 * message carries a number, and stores the message's mission in the inherited Mission property. It
 * then wraps one MessageEntityReportDto built by GetMessageDto. GetMessageDto collects the
 * receivers across the message's group and category, splits them into CC and non-CC lists, and
 * adds date-plus-initials stamps taken from the message history. CreateReportDummyData skips all
 * of this and returns generated fake rows.
 */
using Common.Enums.EntityEnums;
using DevExpress.DataAccess.ObjectBinding;
using DomainModel.Entitites.Messages;
using DomainModel.Entitites;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Reports.Internal.Subservices.Formatting;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel;
using System.Linq.Expressions;
using Bogus;
using Common.Exceptions;
using System.Data;
using DomainModel.Common.Entities.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace Services.Reports.Internal.Subservices
{
    /// <summary>
    /// With a null service provider the constructor resolves nothing and every injected service
    /// stays null; CreateReportDummyData uses none of these services.
    /// </summary>
    [DisplayName("Message")]
    [HighlightedClass]
    public class MessageReportDataSourceSubservice : ReportDataSourceSubservice<MessageReportDto>
    {
        private readonly IRepository<Message> messagesRepository;
        private readonly string messageId;
        private readonly bool waitForMessageNumber;
        private readonly IMessageReportFormatterService messageReportFormatterService;
        private readonly IMessageHistoryService messageHistoryService;
        private readonly IMessageTypeTextFormatterService messageTypeTextFormatterService;
        private readonly ILocalizationProvider localizationProvider;

        public override PermissionRightsEnum PrintPermition => PermissionRightsEnum.Messages_Print;

        public MessageReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            if (serviceProvider != null)
            {
                // GetRequiredService throws if a service is not registered, so a missing
                // registration fails at construction instead of during report generation.
                messageReportFormatterService = serviceProvider.GetRequiredService<IMessageReportFormatterService>();
                messageTypeTextFormatterService = serviceProvider.GetRequiredService<IMessageTypeTextFormatterService>();
                messagesRepository = serviceProvider.GetRequiredService<IRepository<Message>>();
                messageHistoryService = serviceProvider.GetRequiredService<IMessageHistoryService>();
                localizationProvider = serviceProvider.GetRequiredService<ILocalizationProvider>();
            }
        }
        
        public override MessageReportDto CreateReportDataSource(Dictionary<string, string> parameters)
        {
            // A null dictionary and a missing print right both end in ForbiddenOperationException.
            if (parameters != null && CanPrint())
            {
                // Keys are looked up in lower case, so callers must supply "messageid" and
                // "waitformessagenumber". A missing key throws KeyNotFoundException and a
                // malformed GUID throws FormatException. Convert.ToBoolean turns a null flag into
                // false and throws FormatException for text other than true or false.
                var messageId = new Guid(parameters["messageId".ToLower()]);
                var waitForMessageNumber = Convert.ToBoolean(parameters["waitForMessageNumber".ToLower()]);
                // .Result blocks the calling thread until the load finishes, and any exception
                // from it arrives wrapped in an AggregateException.
                return GetMessageData(messageId, waitForMessageNumber).Result;
            }
            else
                throw new ForbiddenOperationException();
        }

        private async Task<MessageReportDto> GetMessageData(Guid messageId, bool waitForMessageNumber = false)
        {
            Message baseMessage = null;
            if (waitForMessageNumber == true)
            {
                // The policy helper is given 5 and 500, and the lambda returns GlobalNumber or, if
                // that is null, LocalNumber. The lambda reloads the message each time it runs, so
                // baseMessage always holds the copy from the last attempt.
                await Common.PolicyBuilderHelper.GetAsyncRetryPolicyOnEmptyResult(5, 500).ExecuteAsync(
                async () =>
                {
                    baseMessage = await GetMessage(messageId);
                    return baseMessage.GlobalNumber ?? baseMessage.LocalNumber;
                });
            }
            else
            {
                baseMessage = await GetMessage(messageId);
            }

            MessageReportDto messageReportDto = new MessageReportDto
            {
                Message = new List<MessageEntityReportDto> { }
            };

            // Mission comes from the Mission include in GetMessage and is stored on the inherited
            // property before the row is built.
            Mission = baseMessage.Mission;
            messageReportDto.Message.Add(await GetMessageDto(baseMessage));

            return messageReportDto;
        }

        private async Task<MessageEntityReportDto> GetMessageDto(Message message)
        {
            // Each message row carries a single Receiver, so the receivers of the whole group are
            // collected from every non-hidden message that shares this message's group key and
            // category. Rows without a receiver drop out of both lists.
            var messagesFromGroup = await GetMessagesFromGroupAndCategory(message.MessageGroupKey, message.Category).Include(a => a.Receiver).ToListAsync();
            var notCcReceivers = messagesFromGroup
                    .Where(a => a.Receiver != null && a.Receiver.IsCC == false)
                    .Select(a => a.Receiver.Text)
                    .ToList();
            var ccReceivers = messagesFromGroup
                    .Where(a => a.Receiver != null && a.Receiver.IsCC == true)
                    .Select(a => a.Receiver.Text)
                    .ToList();

            // Each stamp stays an empty string unless its condition below holds.
            string IncomingDateWithInitials = string.Empty;
            string ViewedStatusWithInitials = string.Empty;
            string CompleteStatusWithInitials = string.Empty;
            string IncomingDateTimeWithInitials = string.Empty;
            string ViewedStatusDateTimeWithInitials = string.Empty;
            string CompleteStatusDateTimeWithInitials = string.Empty;

            var initials = messageHistoryService.GetInitials(message.Id);
            var entityHistory = messageHistoryService.GetMessageHistory(message.Id);
            // Only outgoing messages that have a send date get the sent stamp. One variant uses
            // GetLocalDateTimeUserAbbreviation, and the other is the UI-culture date-time followed
            // by a space and the initials.
            if (message.DateSent != null && message.Direction == MessageDirectionEnum.Outgoing)
            {
                IncomingDateWithInitials = Common.DateTimeHelper.GetLocalDateTimeUserAbbreviation(message.DateSent.Value, initials);
                IncomingDateTimeWithInitials = Common.DateTimeHelper.FormatDateTime(message.DateSent.Value, localizationProvider.GetUiCulture()) + " " + initials;
            }
            // Only incoming verbal messages get viewed and completed stamps. Both are taken from
            // the history entry's DateModified, so when both apply they show the same time.
            if (message.Direction == MessageDirectionEnum.Incoming && message.TransportWay == MessageTransportWayEnum.Verbal)
            {
                if (entityHistory != null && entityHistory.ViewStatus != MessageViewStatusEnum.None)
                {
                    ViewedStatusWithInitials = Common.DateTimeHelper.GetLocalDateTimeUserAbbreviation(entityHistory.DateModified, initials);
                    ViewedStatusDateTimeWithInitials = Common.DateTimeHelper.FormatDateTime(entityHistory.DateModified, localizationProvider.GetUiCulture()) + " " + initials;
                }
                if (entityHistory != null && entityHistory.Status != MessageStatusEnum.Open)
                {
                    CompleteStatusWithInitials = Common.DateTimeHelper.GetLocalDateTimeUserAbbreviation(entityHistory.DateModified, initials);
                    CompleteStatusDateTimeWithInitials = Common.DateTimeHelper.FormatDateTime(entityHistory.DateModified, localizationProvider.GetUiCulture()) + " " + initials;
                }
            }

            // MsgNumber prefers GlobalNumber and falls back to LocalNumber when it is null or
            // empty. MissionNr joins the mission's start year and YearId: a start year Y with
            // YearId 17 gives "Y - 17", and a null mission gives " - ". Non-CC receivers are
            // joined with ", " while CC receivers use "," without a space.
            return new MessageEntityReportDto()
            {
                Direction = (int?)message.Direction,
                Accuracy = (int)message.Accuracy,
                From = message.Sender?.Text,
                MsgNumber = string.IsNullOrEmpty(message.GlobalNumber) ? message.LocalNumber : message.GlobalNumber,
                MissionNr = $"{message.Mission?.StartDate:yyyy} - {message.Mission?.YearId}",
                PriorityString = messageReportFormatterService.GetEnumAsString(message.Priority),
                ReceiversString = string.Join(", ", notCcReceivers),
                ReceiversCcString = string.Join(",", ccReceivers),
                DateTimeAsString = Common.DateTimeHelper.FormatDateTime(message.DateSent, localizationProvider.GetUiCulture()),
                DateAsString = Common.DateTimeHelper.FormatDate(message.DateSent, localizationProvider.GetUiCulture()),
                TimeAsString = Common.DateTimeHelper.FormatTime(message.DateSent, localizationProvider.GetUiCulture()),
                FromUserRole = message.Sender?.Role?.Name,
                MessageTypeName = messageTypeTextFormatterService.GetText(message.Category, message.MessageType, message.MessageSubType),
                OldMessageText = "",
                TransportWayTranslated = message.TransportWay.ToString(),
                Text = message.Text,
                TransportWay = (int)message.TransportWay,
                Attachments = message.Attachments?.Select(q => q.Name).ToList(),
                SenderId = message.Sender?.Id,
                IncomingDateWithInitials = IncomingDateWithInitials,
                ViewedStatusWithInitials = ViewedStatusWithInitials,
                CompleteStatusWithInitials = CompleteStatusWithInitials,
                IncomingDateTimeWithInitials = IncomingDateTimeWithInitials,
                ViewedStatusDateTimeWithInitials = ViewedStatusDateTimeWithInitials,
                CompleteStatusDateTimeWithInitials = CompleteStatusDateTimeWithInitials
            };
        }

        /// <summary>
        /// Returns an unexecuted query, so the caller can still add Include before it runs;
        /// messages with Hidden status are excluded.
        /// </summary>
        private IQueryable<Message> GetMessagesFromGroupAndCategory(Guid messageGroupKey, MessageCategoryEnum messageCategory)
        {
            return messagesRepository.GetMany(a => a.MessageGroupKey == messageGroupKey && a.Category == messageCategory 
                                                        && a.Status != MessageStatusEnum.Hidden);
        }

        /// <summary>
        /// The include paths load mission, sender with its role, receiver, type, subtype and
        /// attachments, which GetMessageDto reads without further queries.
        /// </summary>
        private async Task<Message> GetMessage(Guid messageId)
        {
            return await messagesRepository.GetSingleByIdAsync(messageId, nameof(Message.Mission), nameof(Message.Sender), $"{nameof(Message.Sender)}.{nameof(Message.Sender.Role)}", nameof(Message.Receiver),
                $"{nameof(Message.MessageType)}", $"{nameof(Message.MessageSubType)}", nameof(Message.Attachments));
        }

        /// <summary>
        /// Preview data that ignores the parameters and uses no service. It generates a mission
        /// forced to the Mission category and ten fake message rows.
        /// </summary>
        public override MessageReportDto CreateReportDummyData(Dictionary<string, string> parameters)
        {
            var missionFaker = new DefaultFaker<Mission>();
            Mission = missionFaker.Generate();
            Mission.MissionCategory = MissionCategoryEnum.Mission;

            var messageFaker = new DefaultFaker<MessageEntityReportDto>();
            var messages = messageFaker.Generate(10);

            return new MessageReportDto
            {
                Message = messages
            };
        }
    }
}
