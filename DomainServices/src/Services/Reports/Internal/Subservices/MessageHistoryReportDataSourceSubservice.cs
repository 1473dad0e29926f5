/*
 * Builds the data for a message history report. CreateReportDataSource reads a message id from the
 * request parameters, checks print rights and waits on GetMessageData, which fetches that
 * message's history tree from the history service. The recursive GetHistory then flattens the tree
 * into report rows with localized date texts, type text and enum labels, and sets the inherited
 * Mission from each entry as it goes. CreateReportDummyData instead returns ten generated rows and
 * a generated mission without calling any service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages.MessageHistory;
using DomainServices.Dto.Reports;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Reports.Internal.Subservices.Formatting;
using DomainServices.Security.Sessions;
using Microsoft.Extensions.DependencyInjection;
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Bogus;

namespace Services.Reports.Internal.Subservices
{
    [HighlightedClass]
    public class MessageHistoryReportDataSourceSubservice : ReportDataSourceSubservice<MessageHistoryReportDto>
    {
        private readonly IUserSessionManager userSessionManager;
        private readonly IMessageReportFormatterService messageReportFormatterService;
        private readonly IMessageTypeTextFormatterService messageTypeTextFormatterService;
        private readonly IMessageHistoryService messageHistoryService;
        private readonly string messageId;
        private readonly ILocalizationProvider localizationProvider;

        public override PermissionRightsEnum PrintPermition { get => PermissionRightsEnum.Messages_Print; }

        /// <summary>
        /// Resolves every dependency from the provider. With a null provider all of them stay null,
        /// and only CreateReportDummyData can then run, since it uses none of them.
        /// </summary>
        public MessageHistoryReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            if (serviceProvider != null)
            {
                messageHistoryService = serviceProvider.GetRequiredService<IMessageHistoryService>();
                userSessionManager = serviceProvider.GetRequiredService<IUserSessionManager>();
                messageReportFormatterService = serviceProvider.GetRequiredService<IMessageReportFormatterService>();
                messageTypeTextFormatterService = serviceProvider.GetRequiredService<IMessageTypeTextFormatterService>();
                localizationProvider = serviceProvider.GetRequiredService<ILocalizationProvider>();
            }
        }

        public override MessageHistoryReportDto CreateReportDataSource(Dictionary<string, string> parameters)
        {
            if (parameters != null && CanPrint())
            {
                // The key is the lower-cased variable name, "messageid". A missing key throws
                // KeyNotFoundException, and text that is not a GUID throws FormatException from
                // the Guid constructor.
                Guid messageId = new Guid(parameters[nameof(messageId).ToLower()]);
                // Blocks the calling thread until the async history lookup and flattening have
                // finished.
                return GetMessageData(messageId).Result;
            }
            else
                throw new ForbiddenOperationException();
        }

        /// <summary>
        /// Fetches the history tree for one message and wraps the flattened rows in the report DTO.
        /// </summary>
        private async Task<MessageHistoryReportDto> GetMessageData(Guid messageId)
        {
            var messageHistory = await messageHistoryService.GetHistory(messageId, false);

            var history = GetHistory(messageHistory.ToList());

            return new MessageHistoryReportDto
            {
                Items = history,
            };
        }

        /// <summary>
        /// Flattens the tree depth first, each parent before its children. For A with children B
        /// (which has child C) and D, the rows come out as A, B, C, D. An empty list gives an empty
        /// result.
        /// </summary>
        private List<MessageHistoryReportItemDto> GetHistory(List<MessageInfoContract> messageHistory)
        {
            var reportData = new List<MessageHistoryReportItemDto>();
            foreach (var item in messageHistory)
            {
                // Overwritten on every entry, so after the loop Mission holds the mission of the
                // last entry visited.
                this.Mission = item.Mission;
                reportData.Add(new MessageHistoryReportItemDto
                {
                    MainId = item.GlobalNumber,
                    OriginalText = item.Text,
                    MessageTypeName = messageTypeTextFormatterService.GetText(item.Category.Value, item.MessageTypeName, item.MessageSubTypeName),
                    DateTimeAsString = DateTimeHelper.FormatDateTime(item.DateCreated, localizationProvider.GetUiCulture()),
                    DateAsString = DateTimeHelper.FormatDate(item.DateCreated, localizationProvider.GetUiCulture()),
                    TimeAsString = DateTimeHelper.FormatTime(item.DateCreated, localizationProvider.GetUiCulture()),
                    From = item.SenderName,
                    To = item.ReceiverName,
                    ToCc = item.CcReceiverName,
                    PriorityString = messageReportFormatterService.GetEnumAsString<MessagePriorityEnum>(item.Priority),
                    StatusString = messageReportFormatterService.GetEnumAsString<MessageStatusEnum>(item.Status),
                    Attachments = item.Attachments?.Select(a => a.Name).ToList() ?? new List<string>(),
                });
                // Recursion adds the child rows right after their parent, which keeps the report
                // in thread order.
                reportData.AddRange(GetHistory(item.Children));
            }
            return reportData;
        }

        #region Dummy
        /// <summary>
        /// Ignores the parameters. It sets a generated mission with category Mission on the
        /// inherited Mission property, then returns ten generated history rows.
        /// </summary>
        public override MessageHistoryReportDto CreateReportDummyData(Dictionary<string, string> parameters)
        {
            var missionFaker = new DefaultFaker<Mission>();
            var mission = missionFaker.Generate();
            mission.MissionCategory = MissionCategoryEnum.Mission;
            this.Mission = mission;

            var messageHistoryReportItemDtoFaker = new DefaultFaker<MessageHistoryReportItemDto>();
            var messageHistoryReportItemDto = messageHistoryReportItemDtoFaker.Generate(10);

            var messageListReportDataSource = new MessageHistoryReportDto
            {
                Items = messageHistoryReportItemDto,
            };


            return messageListReportDataSource;
        }
        #endregion
    }
}
