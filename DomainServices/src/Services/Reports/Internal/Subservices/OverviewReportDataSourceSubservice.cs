/*
 * Builds the data for the message overview report and for its designer preview.
 * CreateReportDataSource reads a JSON filter from the parameter dictionary. GetData then drops
 * paging from that filter, fetches every matching message from the overview service and loads all
 * relations that touch those messages in one query. Each message becomes a report item, with its
 * related messages nested beneath it. The mission found for the filter is stored in the inherited
 * Mission property, which the base class later uses to fill in the training type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.Parameters;
using DocumentFormat.OpenXml.Bibliography;
using Common;
using DomainModel;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Security.Cryptography;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Mission;
using Microsoft.Extensions.DependencyInjection;
using DomainServices.Interfaces.Localization;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Reports.Internal.Subservices.Formatting;
using DomainModel.Entitites.Messages;
using DomainModel.Entitites;
using Common.Attributes;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Contracts.Overview;
using Common.Exceptions;

namespace Services.Reports.Internal.Subservices
{
    /// <summary>
    /// Report source for overview messages; permission checks, Value and the training-type label
    /// come from the base class.
    /// </summary>
    [HighlightedClass]
    public class OverviewReportDataSourceSubservice : ReportDataSourceSubservice<OverviewReportDto>
    {
        OverviewFilterContract filtersContract;

        /// <summary>
        /// Right that the base CanPrint accepts, alongside the system-owner user type.
        /// </summary>
        public override PermissionRightsEnum PrintPermition => PermissionRightsEnum.Messages_Print;

        private readonly IOverviewService overviewService;
        private readonly IMessageReportFormatterService messageReportFormatterService;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IRepository<MessageRelation> messageRelationRepository;
        private readonly IRepository<Mission> missionRepository;
        private readonly IMessageTypeTextFormatterService messageTypeTextFormatterService;
        private readonly ILocalizationProvider localizationProvider;

        /// <summary>
        /// With a null provider every dependency stays null. The mission repository comes from
        /// GetService, which gives null if it is not registered, while the others come from
        /// GetRequiredService, which throws if they are missing.
        /// </summary>
        public OverviewReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            if (serviceProvider != null)
            {
                missionRepository = serviceProvider.GetService<IRepository<Mission>>();
                dataContextProvider = serviceProvider.GetRequiredService< IDataContextProvider<DataEntitiesContext>>();
                overviewService = serviceProvider.GetRequiredService<IOverviewService>();
                messageRelationRepository = serviceProvider.GetRequiredService<IRepository<MessageRelation>>();
                messageReportFormatterService = serviceProvider.GetRequiredService<IMessageReportFormatterService>();
                messageTypeTextFormatterService = serviceProvider.GetRequiredService<IMessageTypeTextFormatterService>();
                localizationProvider = serviceProvider.GetRequiredService<ILocalizationProvider>();
            }
        }

        /// <summary>
        /// The filter is read from the key "filterscontract", the lowercased name of the local
        /// variable, so renaming that variable changes the key that is expected. Missing parameters
        /// or a failed permission check both raise ForbiddenOperationException. The async query is
        /// waited on synchronously.
        /// </summary>
        public override OverviewReportDto CreateReportDataSource(Dictionary<string, string> parameters)
        {
            if (parameters != null && CanPrint())
            {
                OverviewFilterContract filtersContract = JsonConvert.DeserializeObject<OverviewFilterContract>(parameters[nameof(filtersContract).ToLower()]);
                var value = GetData(filtersContract).Result;

                return value;
            }
            else
                throw new ForbiddenOperationException();
        }

        /// <summary>
        /// All reads run inside one shared data-context scope. The caller's filter object is
        /// changed in place.
        /// </summary>
        private async Task<OverviewReportDto> GetData(OverviewFilterContract filter)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // Start at index 0 with no stop index, so the report gets every matching message
                // instead of one page. Attachments are requested because each item lists
                // attachment names.
                filter.StartIndex = 0;
                filter.StopIndex = null;
                filter.IncludeAttachments = true;
                // Saved for the base class, which reads Mission after this method returns to
                // choose the training-type label.
                Mission = missionRepository.GetFirstOrDefault(m => m.Id == filter.MissionId);

                List<OverviewMessageContract> messagesContract = (await overviewService.GetMessages(filter)).Messages.ToList();
                // Relations for all listed messages are loaded in one query and then filtered per
                // message in memory, rather than queried once per message.
                IEnumerable<MessageRelation> relations = await GetRelatedMessages(messagesContract.Select(m => m.Id));
                IEnumerable<MessageRelation> Related = relations;
                var messagesData = messagesContract.Select(x => ConvertToOverviewReportItemDto(x, Related)).ToList();

                return new OverviewReportDto { Messages = messagesData };

            }
        }

        /// <summary>
        /// Matches a relation when either end's id is in the set. Both ends are eager-loaded with
        /// sender, receiver, type, subtype and attachments because ConvertToOverviewDto reads those
        /// navigations from whichever end is the counterpart.
        /// </summary>
        private async Task<IEnumerable<MessageRelation>> GetRelatedMessages(IEnumerable<Guid> idsOfMessages)
        {
            var q = (await messageRelationRepository
                .GetMany(m => idsOfMessages.Contains(m.MessageId) || idsOfMessages.Contains(m.OtherMessageId))
                .Include(m => m.Message)
                .Include(m => m.Message.Sender)
                .Include(m => m.Message.Receiver)
                .Include(m => m.Message.MessageSubType)
                .Include(m => m.Message.MessageType)
                .Include(m => m.Message.Attachments)
                .Include(m => m.OtherMessage)
                .Include(m => m.OtherMessage.Sender)
                .Include(m => m.OtherMessage.Receiver)
                .Include(m => m.OtherMessage.MessageSubType)
                .Include(m => m.OtherMessage.MessageType)
                .Include(m => m.OtherMessage.Attachments)
                .Select(m => m)
                .ToListAsync()).ToArray();

            return q;
        }

        /// <summary>
        /// Dates are formatted with the UI culture. The Id column comes from GetIds. RelatedItems
        /// keeps the relations in which this message is on either side and converts each relation's
        /// opposite message.
        /// </summary>
        private OverviewReportItemDto ConvertToOverviewReportItemDto(OverviewMessageContract message, IEnumerable<MessageRelation> related)
        {
            return new OverviewReportItemDto()
            {
                DateTimeAsString = DateTimeHelper.FormatDateTime(message.DateSent, localizationProvider.GetUiCulture()),
                DateAsString = DateTimeHelper.FormatDate(message.DateSent, localizationProvider.GetUiCulture()),
                TimeAsString = DateTimeHelper.FormatTime(message.DateSent, localizationProvider.GetUiCulture()),
                From = message.SenderName,
                Id = GetIds(message.GroupDetails),
                MessageTypeName = messageTypeTextFormatterService.GetText(message.CategoryContract.Value, message.MessageTypeName, message.MessageSubTypeName),
                OriginalText = message.Text, PriorityString = messageReportFormatterService.GetEnumAsString<MessagePriorityEnum>(message.Priority),
                StatusChangeDateString = "",
                StatusString = messageReportFormatterService.GetEnumAsString<MessageStatusEnum>(message.Status),
                To = string.Join(",", message.GroupDetails.ReceiverNames),
                Attachments = message.Attachments?.Select(a => a.Name)?.ToList() ?? new List<string>(),
                RelatedItems = related
                    .Where(r => r.OtherMessageId == message.Id || r.MessageId == message.Id)
                    .Select(r => ConvertToOverviewDto(r, message.Id)).ToList(),
            };
        }

        /// <summary>
        /// Picks the opposite end of the relation. For example, if OtherMessageId equals messageId,
        /// the counterpart is Message; otherwise it is OtherMessage. Dates here use local time with
        /// the report's fixed date format and the short time pattern, not the UI culture used for
        /// top-level items.
        /// </summary>
        private OverviewReportItemDto ConvertToOverviewDto(MessageRelation r, Guid messageId)
        {
            var message = r.OtherMessageId == messageId ? r.Message : r.OtherMessage;

            return new OverviewReportItemDto()
            {
                DateAsString = message.DateSent?.ToLocalTime().ToString(DateTimeHelper.ReportDateFormat),
                From = message.Sender?.Text,
                MessageTypeName = messageTypeTextFormatterService.GetText(message.Category, message.MessageType?.Name, message.MessageSubType?.Name),
                OriginalText = message.Text,
                PriorityString = messageReportFormatterService.GetEnumAsString<MessagePriorityEnum>(message.Priority),
                StatusChangeDateString = "",
                StatusString = messageReportFormatterService.GetEnumAsString<MessageStatusEnum>(message.Status),
                TimeAsString = message.DateSent?.ToLocalTime().ToShortTimeString(),
                To = string.Join(",", message.Receiver?.Text),
                Attachments = message.Attachments?.Select(a => a.Name)?.ToList() ?? new List<string>(),
            };
        }

        /// <summary>
        /// Writes one line per index, preferring the global number and falling back to the local
        /// number. For example, globals ["G1", ""] with locals ["L1", "L2"] give "G1" and "L2" on
        /// separate lines. An index where both are empty adds nothing. LocalNumbers is read with
        /// the same index, so it must be at least as long as GlobalNumbers.
        /// </summary>
        private static string GetIds(OverviewMessageGroupDetailsContract groupDetails)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < groupDetails.GlobalNumbers.Length; i++)
            {
                if (!string.IsNullOrEmpty(groupDetails.GlobalNumbers[i]))
                {
                    sb.AppendLine(groupDetails.GlobalNumbers[i]);
                }
                else if (!string.IsNullOrEmpty(groupDetails.LocalNumbers[i]))
                {
                    sb.AppendLine(groupDetails.LocalNumbers[i]);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Preview data for the report designer: a fake mission set to the Simulation category, so
        /// the base class can resolve a training type, plus ten fake report items.
        /// </summary>
        public override OverviewReportDto CreateReportDummyData(Dictionary<string, string> parameters)
        {
            var missionFaker = new DefaultFaker<Mission>();
            var mission = missionFaker.Generate();
            mission.MissionCategory = MissionCategoryEnum.Simulation;
            Mission = mission;
            var messagesFaker = new DefaultFaker<OverviewReportItemDto>();
            var messages = messagesFaker.Generate(10);

            return new OverviewReportDto
            {
                Messages = messages,
            };
        }

    }
}
