/*
 * Builds the data object behind a message overview report. CreateReportDataSource requires
 * parameters and print permission. It reads a filter contract from the "filterscontract" JSON
 * parameter and widens it to every result with attachments. GetData then fetches the messages
 * through the overview service and sets the base Mission from the first message. It loads every
 * relation touching those messages in one query and maps each message, with its related messages,
 * into report item DTOs. CreateReportDummyData skips all of this and returns a fake mission with
 * ten generated items.
 */
using System.Text;
using DomainServices.Contracts.Overview;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Mission;
using Bogus;
using DevExpress.DataAccess.ObjectBinding;
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Common.Exceptions;
using DomainModel.Entitites;
using Common;
using DomainServices.Interfaces.Reports.Internal.Subservices.Formatting;
using DomainServices.Interfaces.Localization;
using Common.Enums.EntityEnums;

namespace Services.Reports.Internal.Subservices
{
    [HighlightedClassAttribute]
    public class MessageOverviewReportDataSourceSubservice : ReportDataSourceSubservice<OverviewReportDto>
    {
        private OverviewFilterContract filtersContract;
        private readonly IOverviewService overviewService;
        private readonly IMessageReportFormatterService messageReportFormatterService;
        private readonly Framework.DataAccess.DataContext.Repositories.IRepository<Mission> missionRepository;
        private readonly Framework.DataAccess.DataContext.Repositories.IRepository<MessageRelation> messageRelationRepository;
        private readonly IMessageTypeTextFormatterService messageTypeTextFormatterService;
        private readonly ILocalizationProvider localizationProvider;

        public override PermissionRightsEnum PrintPermition { get => PermissionRightsEnum.Messages_Print; }

        public MessageOverviewReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            // With a null provider every service field stays null, so any later data call fails
            // with a NullReferenceException.
            if (serviceProvider != null)
            {
                overviewService = serviceProvider.GetRequiredService<IOverviewService>();
                messageReportFormatterService = serviceProvider.GetRequiredService<IMessageReportFormatterService>();
                messageTypeTextFormatterService = serviceProvider.GetRequiredService<IMessageTypeTextFormatterService>();
                missionRepository = serviceProvider.GetRequiredService<Framework.DataAccess.DataContext.Repositories.IRepository<Mission>>();
                messageRelationRepository = serviceProvider.GetRequiredService<Framework.DataAccess.DataContext.Repositories.IRepository<MessageRelation>>();
                localizationProvider = serviceProvider.GetRequiredService<ILocalizationProvider>();
            }
        }


        /// <summary>
        /// A null dictionary or a failed CanPrint check throws ForbiddenOperationException. A
        /// dictionary without the "filterscontract" key throws KeyNotFoundException from the
        /// indexer instead.
        /// </summary>
        public override OverviewReportDto CreateReportDataSource(Dictionary<string, string> parameters)
        {
            if (parameters != null && CanPrint())
            {
                var filtersContract = Newtonsoft.Json.JsonConvert.DeserializeObject<OverviewFilterContract>(parameters["filterscontract"]);
                // Paging restarts at index zero with no stop index, and attachments are requested
                // because each report item lists attachment names.
                filtersContract.StartIndex = 0;
                filtersContract.StopIndex = null;
                filtersContract.IncludeAttachments = true;

                // Blocks synchronously on the async pipeline, so any failure inside GetData
                // surfaces wrapped in an AggregateException.
                return GetData(filtersContract).Result;
            }
            else throw new ForbiddenOperationException();
        }



        /// <summary>
        /// Returns up to three numbers as newline-separated text. Each list is parsed to nullable
        /// ints and sorted descending on its own, which puts unparsable entries last. Each position
        /// then takes the global number if present, otherwise the local one. Example: global
        /// ["7","x","3"] and local ["5","4","9"] parse to [7,3,null] and [9,5,4], giving "7\n3\n4".
        /// </summary>
        private static string GetIds(DomainServices.Contracts.Messages.OverviewMessageGroupDetailsContract groupDetails)
        {
            var sb = new StringBuilder();

            var parsedGlobalNumbers = groupDetails.GlobalNumbers
                .Select(x => int.TryParse(x, out var g) ? (int?)g : null)
                .OrderDescending()
                .ToList();

            var parsedLocalNumbers = groupDetails.LocalNumbers
                .Select(x => int.TryParse(x, out var l) ? (int?)l : null)
                .OrderDescending()
                .ToList();


            // Select keeps element counts, so the raw array lengths match the parsed list lengths.
            var maxCount = Math.Max(groupDetails.GlobalNumbers.Length, groupDetails.LocalNumbers.Length);
            var mergedOrdered = new string[maxCount];

            for (int i = 0; i < maxCount; i++)
            {
                if (i < parsedGlobalNumbers.Count && parsedGlobalNumbers[i].HasValue)
                {
                    mergedOrdered[i] = parsedGlobalNumbers[i].ToString();
                }
                else if (i < parsedLocalNumbers.Count && parsedLocalNumbers[i].HasValue)
                {
                    mergedOrdered[i] = parsedLocalNumbers[i].ToString();
                }
            }


            // With four or more slots, only the first slot, "...", and the last slot are written,
            // each ending in a newline. A slot where neither number parsed becomes an empty line.
            if (mergedOrdered.Length > 3)
            {
                sb.AppendLine(mergedOrdered[0]);
                sb.AppendLine("...");
                sb.AppendLine(mergedOrdered[^1]);
                return sb.ToString();
            }
            else
            {
                // Empty slots are dropped here, so one to three numbers are joined with no
                // trailing newline.
                return string.Join(Environment.NewLine, mergedOrdered.Where(x => !string.IsNullOrEmpty(x)));
            }
        }


        /// <summary>
        /// Dates are formatted with the UI culture, and a null attachment list becomes empty.
        /// RelatedItems keeps the relations where this message is at either end and converts the
        /// message at the opposite end. The relations are passed in already loaded, so no query
        /// runs per message.
        /// </summary>
        private OverviewReportItemDto ConvertToOverviewReportItemDto(DomainServices.Contracts.Messages.OverviewMessageContract message, IEnumerable<MessageRelation> related)
        {
            return new OverviewReportItemDto()
            {
                DateTimeAsString = DateTimeHelper.FormatDateTime(message.DateSent, localizationProvider.GetUiCulture()),
                DateAsString = DateTimeHelper.FormatDate(message.DateSent, localizationProvider.GetUiCulture()),
                TimeAsString = DateTimeHelper.FormatTime(message.DateSent, localizationProvider.GetUiCulture()),
                From = message.SenderName,
                Id = GetIds(message.GroupDetails),
                MessageTypeName = messageTypeTextFormatterService.GetText(message.CategoryContract.Value, message.MessageTypeName, message.MessageSubTypeName),
                OriginalText = message.Text,
                PriorityString = messageReportFormatterService.GetEnumAsString<MessagePriorityEnum>(message.Priority),
                StatusChangeDateString = "",
                StatusString = messageReportFormatterService.GetEnumAsString<MessageStatusEnum>(message.Status),
                To = string.Join(",", message.GroupDetails.ReceiverNames),
                Attachments = message.Attachments?.Select(a => a.Name).ToList() ?? new(),
                RelatedItems = related.Where(r => r.OtherMessageId == message.Id || r.MessageId == message.Id).Select(r => ConvertToOverviewDto(r, message.Id)).ToList(),
            };
        }

        /// <summary>
        /// The related message is the end that is not messageId. If OtherMessageId matches, the
        /// relation's Message is used, otherwise its OtherMessage. Navigation data comes only from
        /// the includes in GetRelatedMessages.
        /// </summary>
        private OverviewReportItemDto ConvertToOverviewDto(MessageRelation r, Guid messageId)
        {

            var msg = r.OtherMessageId == messageId ? r.Message : r.OtherMessage;
            return new OverviewReportItemDto()
            {
                Id = (string.IsNullOrEmpty(msg.GlobalNumber) ? msg.LocalNumber : msg.GlobalNumber),
                DateAsString = (msg.DateSent == null) ? null : msg.DateSent.GetValueOrDefault().ToLocalTime().ToString(DateTimeHelper.ReportDateFormat),
                From = msg.Sender?.Text,
                MessageTypeName = messageTypeTextFormatterService.GetText(msg.Category, msg.MessageType?.Name, ((DomainModel.Common.Entities.Abstractions.DictionaryItem)msg.MessageSubType)?.Name),
                OriginalText = msg.Text,
                PriorityString = messageReportFormatterService.GetEnumAsString<MessagePriorityEnum>(msg.Priority),
                StatusChangeDateString = "",
                StatusString = messageReportFormatterService.GetEnumAsString<MessageStatusEnum>(msg.Status),
                TimeAsString = (msg.DateSent == null) ? null : msg.DateSent.GetValueOrDefault().ToLocalTime().ToShortTimeString(),
                To = string.Join(",", msg.Receiver?.Text),
                Attachments = msg.Attachments?.Select(a => a.Name).ToList() ?? new(),
            };
        }

        /// <summary>
        /// Selects relations with a fetched message at either end. Both ends eagerly load sender,
        /// receiver, message type, subtype and attachments, since ConvertToOverviewDto reads those
        /// from whichever end it picks. An empty id list matches no relations.
        /// </summary>
        private async Task<IEnumerable<MessageRelation>> GetRelatedMessages(IEnumerable<Guid> idsOfMessages)
        {
            return (await messageRelationRepository
                .GetMany(m => idsOfMessages.Contains(m.MessageId) || idsOfMessages.Contains(m.OtherMessageId))
                .Include(m => m.Message)
                .ThenInclude(m => m.Sender)
                .Include(m => m.Message)
                .ThenInclude(m => m.Receiver)
                .Include(m => m.Message)
                .ThenInclude(m => m.MessageSubType)
                .Include(m => m.Message)
                .ThenInclude(m => m.MessageType)
                .Include(m => m.Message)
                .ThenInclude(m => m.Attachments)

                .Include(m => m.OtherMessage)
                .ThenInclude(m => m.Sender)
                .Include(m => m.OtherMessage)
                .ThenInclude(m => m.Receiver)
                .Include(m => m.OtherMessage)
                .ThenInclude(m => m.MessageSubType)
                .Include(m => m.OtherMessage)
                .ThenInclude(m => m.MessageType)
                .Include(m => m.OtherMessage)
                .ThenInclude(m => m.Attachments).Select(m => m).ToListAsync()).ToArray();
        }


        /// <summary>
        /// Steps run in order: fetch the messages, resolve the mission, then load the relations for
        /// all message ids, so relation loading depends on the fetched list.
        /// </summary>
        private async Task<OverviewReportDto> GetData(OverviewFilterContract overviewFilterContract)
        {
            var messagesContract = (await overviewService.GetMessages(overviewFilterContract)).Messages.ToList();

            // Only the first message's mission is used. If no messages are found, Mission keeps
            // whatever value it already had.
            var missionId = messagesContract.FirstOrDefault()?.MissionId;
            if (missionId.HasValue) this.Mission = missionRepository.GetFirstOrDefault(m => m.Id == missionId.Value);

            // One query serves all messages, and each item filters this shared collection in
            // memory.
            var Related = await GetRelatedMessages(messagesContract.Select(m => m.Id));
            var messagesData = messagesContract.Select(x => ConvertToOverviewReportItemDto(x, Related)).ToList();

            return new OverviewReportDto()
            {
                Messages = messagesData
            };
        }

        /// <summary>
        /// Ignores parameters and performs no permission check. The generated mission's category is
        /// forced to Mission, and exactly ten random items are returned.
        /// </summary>
        public override OverviewReportDto CreateReportDummyData(Dictionary<string, string> parameters)
        {
            DefaultFaker<Mission> missionFaker = new();
            var generatedmission = missionFaker.Generate();
            generatedmission.MissionCategory = MissionCategoryEnum.Mission;
            this.Mission = generatedmission;

            DefaultFaker<OverviewReportItemDto> faker = new();
            var records = faker.Generate(10);
            return new OverviewReportDto()
            {
                Messages = records
            };
        }
    }
}
