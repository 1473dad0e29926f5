/*
 * Collapses a group of messages into one overview contract. Create first sorts the group by
 * message number, highest first, then takes single-valued fields from the top message, combines
 * flags and ids across all messages with Max, and copies per-message values into the GroupDetails
 * arrays in the same order. The role flags passed in only decide which view-status flags count as
 * viewed, and the permission flags are copied through.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Helpers;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages.Querying;
using DomainServices.Interfaces.Messages.Internal;

#endregion

namespace DomainServices.Services.Messages.Internal;

internal class OverviewMessageContractCreatorService : IOverviewMessageContractCreatorService
{
    #region interface methods

    /// <summary>
    /// The group must hold at least one message, since the representative is dereferenced without a
    /// check and Max over an empty sequence of non-nullable values throws.
    /// </summary>
    public OverviewMessageContract Create(IEnumerable<MessageDto> messagesInGroup, bool canUpdatePressRelease,
        bool canUpdateSituationReport, bool canUpdateNewsMessageFlag, bool isQualityManager, bool isAssistant,
        bool isRadio)
    {
        // The sorted result is a lazy query, so each FirstOrDefault, Select and Max below
        // enumerates and sorts the input again.
        messagesInGroup = this.OrderMessagesByNumberDescending(messagesInGroup);

        // The message with the highest number stands for the whole group: type, sender, text,
        // dates, category and transport way come from it.
        var representative = messagesInGroup.FirstOrDefault();
        var isSameAddressForAllMessagesInGroup = GeoLocalizableEntityExtension.AreAllPositionsEqual(messagesInGroup.Select(x => x.Entity));
        // This is the first message in sorted order with both coordinates set. If there is none,
        // the map address, coordinates and numbers for the message with an address stay null.
        var messageWithPosition = messagesInGroup.FirstOrDefault(x => x.Entity.MapLatitude is not null && x.Entity.MapLongitude is not null);
        // A message counts as viewed when the receiver viewed it, or when a quality manager,
        // assistant or radio flag is set and the caller has that same role. For example, a message
        // flagged only ViewedByAssistant is viewed for an assistant but not for a quality manager.
        var messageViewed = messagesInGroup
            .Select(x => !(!x.Entity.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByReceiver) &&
                     !(x.Entity.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByQualityManager) && isQualityManager) &&
                     !((x.Entity.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByAssistant)) && isAssistant)) || (x.Entity.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByRadio) && isRadio)).ToArray();

        // Max over booleans is true when any message has the flag, so IsViewed, IsFavourite and
        // the other flags hold if one message qualifies. Id and Status take the largest value, not
        // the representative's. GroupDetails arrays follow the sorted order, except ReceiverNames,
        // which drops empty names and can be shorter than Ids.
        var res = new OverviewMessageContract
        {
            Id = messagesInGroup.Max(x => x.Entity.Id),
            DateCreated = representative.Entity.DateCreated,
            MessageTypeName = representative.MessageTypeName,
            MessageSubTypeName = representative.MessageSubTypeName,
            Priority = (int?)representative.Entity.Priority ?? 0,
            SenderName = representative.SenderText,
            RelatedMessage = representative.RelatedMessages,
            Status = messagesInGroup.Max(x => (int)x.Entity.Status),
            Text = representative.Entity.Text,
            IsSituationReport = messagesInGroup.Max(x => x.Entity.IsSituationReport),
            IsPressRelease = messagesInGroup.Max(x => x.Entity.IsPressRelease),
            TransportWayContract = new EnumContract<MessageTransportWayEnum>(representative.Entity.TransportWay),
            IsFavourite = messagesInGroup.Max(x => x.IsFavourite),
            IsNewsMessage = messagesInGroup.Max(x => x.Entity.IsNewsMessage),
            CanUpdatePressReleaseFlag = canUpdatePressRelease,
            CanUpdateSituationReportFlag = canUpdateSituationReport,
            CanUpdateNewsMessageFlag = canUpdateNewsMessageFlag,
            MapAddress = messageWithPosition?.Entity.MapAddress,
            MapLatitude = messageWithPosition?.Entity.MapLatitude,
            MapLongitude = messageWithPosition?.Entity.MapLongitude,
            IsSameAddressForAllMessagesInGroup = isSameAddressForAllMessagesInGroup,
            LocalNumberForMessageWithAddress = messageWithPosition?.Entity.LocalNumber,
            GlobalNumberForMessageWithAddress = messageWithPosition?.Entity.GlobalNumber,
            CategoryContract = new EnumContract<MessageCategoryEnum>(representative.Entity.Category),
            MessageSubTypeId = representative.Entity.MessageSubTypeId,
            IsViewed = messageViewed.Max(),
            HasAttachments = messagesInGroup.Max(x => x.HasAttachments),
            IsInMission = representative.Entity.MissionId.HasValue,
            DateSent = representative.Entity.DateSent,
            GroupDetails = new OverviewMessageGroupDetailsContract
            {
                Ids = messagesInGroup.Select(x => x.Entity.Id).ToArray(),
                ReceiverNames = messagesInGroup.Select(x => x.ReceiverText).Where(x => !string.IsNullOrEmpty(x))
                    .ToArray(),
                Statuses = messagesInGroup.Select(x => (int)x.Entity.Status).ToArray(),
                LocalNumbers = messagesInGroup.Select(x => x.Entity.LocalNumber).ToArray(),
                GlobalNumbers = messagesInGroup.Select(x => x.Entity.GlobalNumber).ToArray(),
                IsViewed = messageViewed
            },
            isParentMission = messagesInGroup.Max(x => x.IsParentMission),
            MissionId = messagesInGroup.Max(x => x.MissionId),
            MissionYearId = messagesInGroup.Max(x => x.MissionYearId),
            MissionStartDate = messagesInGroup.Max(x => x.MissionStartDate),
            SenderDepartmentStationId = representative.SenderDepartmentStationId,
            HasChildMessages = representative.HasChildMessages,
            DispatchNumber = messagesInGroup.Max(x => x.DispatchNumber)
        };

        return res;
    }

    #endregion

    #region private methods

    /// <summary>
    /// The global number is used when present, otherwise the local number. Sorting by length before
    /// text orders numeric strings by value, so "9", "100", "10" become "100", "10", "9". A null
    /// number has a null length and sorts last.
    /// </summary>
    private IEnumerable<MessageDto> OrderMessagesByNumberDescending(IEnumerable<MessageDto> messagesInGroup)
    {
        return messagesInGroup
            .Select(x =>
                new
                {
                    Message = x,
                    Number = string.IsNullOrEmpty(x.Entity.GlobalNumber) ? x.Entity.LocalNumber : x.Entity.GlobalNumber
                })
            .OrderByDescending(x => x.Number?.Length).ThenByDescending(x => x.Number)
            .Select(x => x.Message);
    }

    #endregion
}
