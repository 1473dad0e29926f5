/*
 * Loads the storybook items of one mission, optionally narrowed by a search text, and turns them
 * into contracts for the caller. Filtering and the flattening of related message, event, type and
 * participant data happen in a single database query through an anonymous projection. The
 * resulting rows are then mapped in memory, where the contract constructors and the status helper
 * run.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using System.Threading;
using Common.Enums;
using DomainModel.Entitites.Messages;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Simulation;
using DomainServices.Interfaces.Simulation;
using Microsoft.Extensions.Logging;
using NLog;

namespace DomainServices.Services.Simulation;

public partial class StorybookService : IStorybookService
{
	/// <summary>
	/// Returns the items of filter.MissionId, with their sent message, if any, nested as a separate
	/// contract.
	/// </summary>
	public async Task<List<StorybookMessageContract>> GetItems(GetStorybookItemsFilterContract filter, CancellationToken cancellationToken)
	{
		// The query is only composed here; nothing is read until ToListAsync below.
		var items = _simulationMessageRepository.GetMany(x => x.MissionId == filter.MissionId);

		// A null or empty search text skips the filter, so every item of the mission is returned.
		if (!string.IsNullOrEmpty(filter.SearchText))
		{
			// An item matches when its title or any of the three text fields contains the search
			// text; the null checks keep absent fields from matching.
			items = items.Where(x => (x.Title != null && x.Title.Contains(filter.SearchText))
			                         || (x.Text1 != null && x.Text1.Contains(filter.SearchText))
			                         || (x.Text2 != null && x.Text2.Contains(filter.SearchText))
			                         || (x.Text3 != null && x.Text3.Contains(filter.SearchText)));
		}

		// The nullable casts let rows without a message or event load as nulls instead of failing
		// when the value-typed columns of the missing entity are read.
		var rows = await items
			.Select(x => new
			{
				x.Id,
				x.Color,
				x.Message.LocalNumber,
				x.Message.GlobalNumber,
				x.Status,
				x.IsJoker,
				x.Priority,

				x.Title,
				x.Text1,
				x.Text2,
				x.Text3,
				x.ChangeRequest,
				HasAttachments = x.Attachments.Any(),
				x.Receiver,
				x.Sender,
				ReceiverText = x.Receiver.Text,
				SenderText = x.Sender.Text,
				x.PlannedDate,
				DateMessageCreated = (DateTime?)x.Message.DateCreated,
				x.ExpectedReaction,
				x.IsVisibleInTimeline,
				x.TransportWay,

				EventTitle = x.SimulationEvent.Title,
				EventId = x.SimulationEventId,
				IsJokerEvent = (bool?)x.SimulationEvent.IsJoker,
				x.Grade,

				x.MessageTypeId,
				x.IsCompleted,
				MessageTypeName = x.MessageType.Name,
				x.MessageSubTypeId,
				MessageSubTypeName = x.MessageSubType.Name,

				x.MessageId,
				TextOfSentMessage = x.Message.Text,
				MessageTypeNameOfSentMessage = x.Message.MessageType.Name,
				MessageSubTypeNameOfSentMessage = x.Message.MessageSubType.Name,
				x.LevelOfSentMessage,
				StatusOfSentMessage = (MessageStatusEnum?)x.Message.Status,
				ViewStatusOfSentMessage = (MessageViewStatusEnum?)x.Message.ViewStatus,

				x.MapAddress,
				x.MapLatitude,
				x.MapLongitude,

				ReceiverTextOfSentMessage = x.Message.Receiver.Text,
				SenderTextOfSentMessage = x.Message.Sender.Text
			})
			.ToListAsync();

		// The date prefers when the sent message was created over the planned date, e.g. created
		// 10:00 and planned 09:00 gives 10:00, and with no message it gives 09:00. The status
		// combines the item's joker flag, whether a priority is set, and the sent message's status
		// and view status. SentMessage stays null unless MessageId is set, and IsViewed is true
		// only for ViewedByReceiver.
		return rows
			.Select(x => new StorybookMessageContract
			{
				Id = x.Id,
				Color = x.Color != null ? new SimulationItemColorEnumContract(x.Color.Value) : new SimulationItemColorEnumContract(),
				LocalNumber = x.LocalNumber,
				GlobalNumber = x.GlobalNumber,
				Status = new EnumImageContract<SimulationMessageStatusEnum>(SimulationMessageStatusEnumHelper.Get(x.IsJoker, x.Priority != null, x.Status, x.StatusOfSentMessage, x.ViewStatusOfSentMessage)),
				IsJoker = x.IsJoker,
				Priority = x.Priority != null ? new EnumContract<MessagePriorityEnum>(x.Priority.Value) : null,

				Title = x.Title,
				Text1 = x.Text1,
				Text2 = x.Text2,
				Text3 = x.Text3,
				ChangeRequest = x.ChangeRequest,
				HasAttachments = x.HasAttachments,
				Receiver = x.Receiver != null ? new StorybookItemReceiverContract(x.Receiver) : null,
				Sender = x.Sender != null ? new StorybookItemSenderContract(x.Sender) : null,
				Date = x.DateMessageCreated != null ? x.DateMessageCreated.Value : x.PlannedDate,
				ExpectedReaction = x.ExpectedReaction,
				IsVisibleInTimeline = x.IsVisibleInTimeline,
				TransportWay = x.TransportWay != null ? new EnumContract<MessageTransportWayEnum>(x.TransportWay.Value) : null,

				EventTitle = x.EventTitle,
				EventId = x.EventId,
				IsJokerEvent = x.IsJokerEvent.GetValueOrDefault(),
				Grade = new EnumImageContract<SimulationMessageGradeEnum>(x.Grade),

				MessageTypeId = x.MessageTypeId,
				IsCompleted = x.IsCompleted,
				MessageTypeName = x.MessageTypeName,
				MessageSubTypeId = x.MessageSubTypeId,
				MessageSubTypeName = x.MessageSubTypeName,

				MapAddress = x.MapAddress,
				MapLatitude = x.MapLatitude,
				MapLongitude = x.MapLongitude,

				SentMessage = x.MessageId != null ? new StorybookSentMessageContract
				{
					Id = x.MessageId.Value,
					Text = x.TextOfSentMessage,
					MessageTypeName = x.MessageTypeNameOfSentMessage,
					MessageSubTypeName = x.MessageSubTypeNameOfSentMessage,
					Level = x.LevelOfSentMessage,
					Status = x.StatusOfSentMessage,
					IsViewed = x.ViewStatusOfSentMessage == MessageViewStatusEnum.ViewedByReceiver,
					ReceiverText = x.ReceiverTextOfSentMessage,
					SenderText = x.SenderTextOfSentMessage
				} : null
			})
			.ToList();
	}
}
