/*
 * Loads the three kinds of storybook items for one mission: simulation messages, calendar events
 * and information files. Each method takes only the mission id from the filter, runs a typed query
 * that projects just the columns it needs, awaits the rows and maps each one in memory into its
 * storybook contract. The methods share no state besides the inherited Query factory, and none
 * depends on another having run first.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Interfaces.Simulation;
using Framework.DataAccess;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Simulation;

public partial class StorybookService : IStorybookService
{
    /// <summary>
    /// Each row holds a planned message and, once it has been sent, the sent message's fields
    /// flattened beside it. The mapping below regroups those flattened fields into one nested
    /// contract.
    /// </summary>
    private async Task<List<StorybookMessageContract>> GetMessageItems(GetStorybookItemsFilterContract filter)
    {
        // WithMissionIds expects a collection, so the single mission id is wrapped in a
        // one-element collection expression. Receiver and Sender are reduced to their base
        // properties inside the projection.
        var query = await Query<SimulationMessageQuery>()
            .WithMissionIds([filter.MissionId])
            .ExecuteQueryAsync(q => new
            {
                q.Id,
                q.Color,
                q.LocalNumber,
                q.GlobalNumber,
                q.Status,
                q.IsJoker,
                q.Priority,
                q.Title,
                q.Text1,
                q.Text2,
                q.Text3,
                q.ChangeRequest,
                q.HasAttachments,
                Receiver = q.Receiver.GetBaseProperties(),
                Sender = q.Sender.GetBaseProperties(),
                q.DateMessageCreated,
                q.PlannedDate,
                q.ExpectedReaction,
                q.IsVisibleInTimeline,
                q.TransportWay,
                q.EventTitle,
                q.EventId,
                q.IsJokerEvent,
                q.Grade,
                q.MessageTypeId,
                q.IsCompleted,
                q.MessageTypeName,
                q.MessageSubTypeId,
                q.MessageSubTypeName,
                q.MapAddress,
                q.MapLatitude,
                q.MapLongitude,
                q.MessageId,
                q.TextOfSentMessage,
                q.MessageTypeNameOfSentMessage,
                q.MessageSubTypeNameOfSentMessage,
                q.LevelOfSentMessage,
                q.StatusOfSentMessage,
                q.ViewStatusOfSentMessage,
                q.ReceiverTextOfSentMessage,
                q.SenderTextOfSentMessage
            });

        // An absent Color becomes a default-constructed colour rather than null, while a missing
        // Priority, TransportWay, Receiver or Sender stays null. A null IsJokerEvent becomes
        // false. Status is not copied from the row. It is computed from the joker flag, whether
        // any priority is set, the planned status, and the sent message's status and view status
        // together.
        return query.Select(x =>
        {
            // SentMessage exists only when the row carries a MessageId. IsViewed is true solely
            // for the ViewedByReceiver view status; every other view status gives false.
            return new StorybookMessageContract
            {
                Id = x.Id,
                Color = x.Color is null ? new() : new(x.Color.Value),
                LocalNumber = x.LocalNumber,
                GlobalNumber = x.GlobalNumber,
                Status = new(SimulationMessageStatusEnumHelper.Get(x.IsJoker, x.Priority.HasValue, x.Status, x.StatusOfSentMessage, x.ViewStatusOfSentMessage)),
                IsJoker = x.IsJoker,
                Priority = x.Priority is null ? null : new(x.Priority.Value),
                Title = x.Title,
                Text1 = x.Text1,
                Text2 = x.Text2,
                Text3 = x.Text3,
                ChangeRequest = x.ChangeRequest,
                HasAttachments = x.HasAttachments,
                Receiver = x.Receiver is not null ? new(x.Receiver) : null,
                Sender = x.Sender is not null ? new(x.Sender) : null,
                Date = x.DateMessageCreated ?? x.PlannedDate, // ha nem küldött az üzenet, akkor a calendar event jött vissza plan dátumnak
                ExpectedReaction = x.ExpectedReaction,
                IsVisibleInTimeline = x.IsVisibleInTimeline,
                TransportWay = x.TransportWay is null ? null : new(x.TransportWay.Value),
                EventTitle = x.EventTitle,
                EventId = x.EventId,
                IsJokerEvent = x.IsJokerEvent ?? false,
                Grade = new(x.Grade),

                MessageTypeId = x.MessageTypeId,
                IsCompleted = x.IsCompleted,
                MessageTypeName = x.MessageTypeName,

                MessageSubTypeId = x.MessageSubTypeId,
                MessageSubTypeName = x.MessageSubTypeName,

                MapAddress = x.MapAddress,
                MapLatitude = x.MapLatitude,
                MapLongitude = x.MapLongitude,
                SentMessage = x.MessageId is null ? null : new StorybookSentMessageContract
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
                }
            };
        }).ToList();
    }

    /// <summary>
    /// Date and EventStartDate both take the start date, so events sort on the same field as the
    /// other item kinds. The duration is end minus start in minutes. For example, a 10:00 start and
    /// an 11:30 end give 90. The duration is null if either date is missing.
    /// </summary>
    private async Task<List<StorybookEventContract>> GetEventItems(GetStorybookItemsFilterContract filter)
    {
        var query = await Query<SimulationCalenderEventQuery>()
            .WithMissionId(filter.MissionId)
            .ExecuteQueryAsync(q => new
            {
                q.Id,
                q.Color,
                q.LocalNumber,
                q.GlobalNumber,
                q.IsJoker,
                q.Title,
                q.ChangeRequest,
                q.StartDate,
                q.EndDate,
                q.ExpectedReaction,
                q.IsVisibleInTimeline
            });

        return query.Select(x => new StorybookEventContract
        {
            Id = x.Id,
            Color = x.Color is null ? new() : new(x.Color.Value),
            LocalNumber = x.LocalNumber,
            GlobalNumber = x.GlobalNumber,
            IsJoker = x.IsJoker,
            Title = x.Title,
            ChangeRequest = x.ChangeRequest,
            Date = x.StartDate,
            EventStartDate = x.StartDate,
            EventEndDate = x.EndDate,
            EventDurationInMinutes = x.EndDate == null || x.StartDate == null ? null : (x.EndDate.Value - x.StartDate.Value).TotalMinutes,
            ExpectedReaction = x.ExpectedReaction,
            IsVisibleInTimeline = x.IsVisibleInTimeline
        }).ToList();
    }

    /// <summary>
    /// Information files carry no numbering, joker flag or reaction, so only the id, colour, title,
    /// change request and planned date are read.
    /// </summary>
    private async Task<List<StorybookInformationContract>> GetInformationItems(GetStorybookItemsFilterContract filter)
    {
        var query = await Query<SimulationInformationFileQuery>()
            .WithMissionId(filter.MissionId)
            .ExecuteQueryAsync(q => new
            {
                q.Id,
                q.Color,
                q.Title,
                q.ChangeRequest,
                q.PlannedDate,
            });

        // The planned date becomes Date, the field shared with the other item kinds. A missing
        // colour becomes a default colour, as it does for messages and events.
        return query.Select(x => new StorybookInformationContract
        {
            Id = x.Id,
            Color = x.Color is null ? new() : new(x.Color.Value),
            Title = x.Title,
            ChangeRequest = x.ChangeRequest,
            Date = x.PlannedDate
        }).ToList();
    }
}
