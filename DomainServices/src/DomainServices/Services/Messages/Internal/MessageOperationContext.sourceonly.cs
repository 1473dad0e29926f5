/*
 * Collects change events about messages during one unit of work and, on disposal, turns them into
 * queued follow-up requests. The Add overloads look up each message's mission, site and related
 * IDs through the repository, wrap them in an event and store it in a shared bag.
 * IsMessageAlreadyCreated searches that bag. Dispose then reads the bag four times to produce
 * change-notification, message-numbering and existence requests, and empties it. All Add calls
 * must therefore happen before Dispose for their events to be turned into requests.
 */
using Common.Extensions;
using DomainModel.ChangeEvents;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Container.MessageNumbering;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.Messages.Access;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.RequestHandling;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Internal;

internal class MessageOperationContext : IMessageOperationContext, IDisposable
{
    private readonly IRepository<Message> messageRepository;
    private readonly IAssignMessageNumberRequestContainer assignMessageNumberRequestContainer;
    private readonly IMessageExistenceRequestContainer messageExistenceRequestContainer;
    private readonly IMessageChangeNotifierRequestContainer messageChangeNotifierRequestContainer;

    /// <summary>
    /// Thread-safe bag of pending events, so Add can run from concurrent tasks. It is read by every
    /// request builder and cleared only in Dispose.
    /// </summary>
    private ConcurrentBag<IMissionMessageChangeInfoEvent> items = new();

    public MessageOperationContext(IRepository<Message> messageRepository,
        IAssignMessageNumberRequestContainer assignMessageNumberRequestContainer,
        IMessageExistenceRequestContainer messageExistenceRequestContainer,
        IMessageChangeNotifierRequestContainer messageChangeNotifierRequestContainer)
    {
        this.messageRepository = messageRepository;
        this.messageExistenceRequestContainer = messageExistenceRequestContainer;
        this.assignMessageNumberRequestContainer = assignMessageNumberRequestContainer;
        this.messageChangeNotifierRequestContainer = messageChangeNotifierRequestContainer;
    }

    /// <summary>
    /// Records a map-location update. If no message has this ID, GetMessageInfo returns null and
    /// nothing is recorded.
    /// </summary>
    public async Task Add(Guid messageId, string? mapAddress, double? mapLongitude, double? mapLatitude)
    {
        var message = await GetMessageInfo(messageId);
        if (message != null)
        {
            Add(new MissionMessageChangeLocationChangedInfoEvent(message.Id, message.MissionId, message.SiteId, global::Common.Enums.EntityEnums.ActionTypeEnum.Update,
                global::Common.Enums.EntityEnums.MessageChangeTypeEnum.MapAddress, mapAddress, mapLongitude, mapLatitude));
        }
    }

    /// <summary>
    /// Records a generic change with the caller's action type. The optional change type is passed
    /// through as null when omitted.
    /// </summary>
    public async Task Add(Guid messageId, global::Common.Enums.EntityEnums.ActionTypeEnum actionType, global::Common.Enums.EntityEnums.MessageChangeTypeEnum? messageChangeType = null)
    {
        var message = await GetMessageInfo(messageId);
        if (message != null)
        {
            Add(new MissionMessageChangeInfoEvent(message.Id, message.MissionId, message.RelatedMissionId, message.SiteId, actionType, messageChangeType));
        }
    }

    /// <summary>
    /// Records a single new value of any type as an Update event for one message. An unknown ID
    /// records nothing.
    /// </summary>
    public async Task Add<T>(Guid messageId, global::Common.Enums.EntityEnums.MessageChangeTypeEnum messageChangeType, T newValue)
    {
        var message = await GetMessageInfo(messageId);
        if (message != null)
        {
            Add(new MissionMessageChangeValueChangedInfoEvent<T>(message.Id, message.MissionId, message.SiteId, global::Common.Enums.EntityEnums.ActionTypeEnum.Update,
                messageChangeType, newValue));
        }
    }

    /// <summary>
    /// Bulk form of the single-value overload, using one query for all IDs. IDs with no matching
    /// row are skipped, and an empty sequence records nothing.
    /// </summary>
    public async Task Add<T>(IEnumerable<Guid> messageIds, global::Common.Enums.EntityEnums.MessageChangeTypeEnum messageChangeType, T newValue)
    {
        foreach (var message in await GetMessageInfo(messageIds))
        {
            Add(new MissionMessageChangeValueChangedInfoEvent<T>(message.Id, message.MissionId, message.SiteId, global::Common.Enums.EntityEnums.ActionTypeEnum.Update,
                messageChangeType, newValue));
        }
    }

    /// <summary>
    /// Public entry point that other Add overloads also use. It stores events unchanged, with no
    /// lookup or deduplication.
    /// </summary>
    public void Add(IMissionMessageChangeInfoEvent item)
    {
        items.Add(item);
    }

    /// <summary>
    /// Builds one predicate per filter field whose ShouldBeApplied is set, then returns true if any
    /// pending event matches all of them. Example: with MessageId and MessageCategory applied, an
    /// event must match both. With no field applied, All over an empty list is true, so the result
    /// is simply whether the bag holds any event.
    /// </summary>
    public bool IsMessageAlreadyCreated(DomainServices.Contracts.Messages.MessageOperationContextFilter filter)
    {
        var predicates = new List<Func<IMissionMessageChangeInfoEvent, bool>>();

        if (filter.MessageId?.ShouldBeApplied ?? false)
        {
            predicates.Add(message => message.MessageId == filter.MessageId.Value);
        }

        if (filter.ParentMessageId?.ShouldBeApplied ?? false)
        {
            predicates.Add(message => message.ParentMessageId == filter.ParentMessageId.Value);
        }

        if (filter.MessageCategory?.ShouldBeApplied ?? false)
        {
            predicates.Add(message => message.MessageCategoryEnum == filter.MessageCategory.Value);
        }

        if (filter.SenderRoleId?.ShouldBeApplied ?? false)
        {
            predicates.Add(message => message.MessageSenderRoleId == filter.SenderRoleId.Value);
        }

        if (filter.SenderDepartmentStationId?.ShouldBeApplied ?? false)
        {
            predicates.Add(message => message.MessageSenderDepartmentStationId == filter.SenderDepartmentStationId.Value);
        }

        if (filter.ReceiverRoleId?.ShouldBeApplied ?? false)
        {
            predicates.Add(message => message.MessageReceiverRoleId == filter.ReceiverRoleId.Value);
        }

        if (filter.ReceiverDepartmentStationId?.ShouldBeApplied ?? false)
        {
            predicates.Add(message => message.MessageReceiverDepartmentStationId == filter.ReceiverDepartmentStationId.Value);
        }

        // The predicates are combined with AND, so each added field narrows the match.
        Func<IMissionMessageChangeInfoEvent, bool> exists = message => predicates.All(predicate => predicate(message));

        return items.Any(exists);
    }

    /// <summary>
    /// Runs only when events are pending. The builders run before Clear because each one reads the
    /// bag, and clearing afterwards makes a second Dispose do nothing.
    /// </summary>
    public void Dispose()
    {
        if (items.Count > 0)
        {
            AddMessageChangeNotifierRequests();
            AddAssignMessageNumberRequests();
            AddMessageExistenceRequests();
            AddMessageExistenceRequestsWhenMissionAssigned();
            items.Clear();
        }
    }

    private void AddMessageChangeNotifierRequests()
    {
        // Produces one notification per distinct (SiteId, MissionId) pair, carrying all that
        // pair's events. Example: three events on mission A and one on mission B at the same site
        // give two requests.
        var requests = items.GroupBy(x => new { x.SiteId, x.MissionId })
            .Select(x => new MessageChangeNotifierRequestDto(missionId: x.Key.MissionId, siteId: x.Key.SiteId, new MissionMessageChangeEvent()
            {
                ActionType = global::Common.Enums.EntityEnums.ActionTypeEnum.Update,
                Messages = x.ToList(),
            }))
            .ToList();
        // Reverses the grouped list, so groups are offered to the container in the opposite order
        // from the one GroupBy yielded, which follows first appearance in the bag's enumeration.
        requests.Reverse();
        foreach (var request in requests)
        {
            // Each request is offered under its GetKeyId key. Whether a request with an existing
            // key is kept is up to the container.
            messageChangeNotifierRequestContainer.TryAdd(request.GetKeyId(), request);
        }
    }

    private void AddMessageExistenceRequests()
    {
        var missionMessageGroups = items.GroupBy(item => new { item.MissionId, item.SiteId })
            .Select(newGroup => newGroup);

        // אז לכל הודעה שעודכנה עם קבוצת פרמטרים - קבל בקשה אחת עם אותם פרמטרים
        foreach (var missionMessageGroup in missionMessageGroups)
        {
            // One existence request per (MissionId, SiteId) group, whatever number of events fall
            // in that group.
            var message = new MessageExistenceRequestDto(missionId: missionMessageGroup.Key.MissionId,
                siteId: missionMessageGroup.Key.SiteId);
            messageExistenceRequestContainer.TryAdd(message.GetKeyId(), message);
        }
    }

    private void AddMessageExistenceRequestsWhenMissionAssigned()
    {
        // Selects events whose change type is Mission; a null change type is compared as the
        // enum's default value. Distinct gives one request per site, so three such events across
        // two sites give two requests.
        var changedSiteIds = items.Where(x => x.ChangeType.GetValueOrDefault() == global::Common.Enums.EntityEnums.MessageChangeTypeEnum.Mission).Select(x => x.SiteId).Distinct();
        foreach (var siteId in changedSiteIds)
        {
            // Uses a null mission, so the request covers the site rather than a single mission.
            var message = new MessageExistenceRequestDto(missionId: null, siteId: siteId);
            messageExistenceRequestContainer.TryAdd(message.GetKeyId(), message);
        }
    }

    private void AddAssignMessageNumberRequests()
    {
        // Chooses events that need a message number: additions with a mission that are not
        // planned, or updates that set the mission. The category must also pass
        // ShouldNumberMessageByCategory. Events are ordered by CreateDate, so numbering requests
        // are queued oldest first.
        var changes = items.Where(x =>
                (
                    (x.ActionType == global::Common.Enums.EntityEnums.ActionTypeEnum.Add && x.MissionId.HasValue && !x.IsPlannedMessage) ||
                    (x.ActionType == global::Common.Enums.EntityEnums.ActionTypeEnum.Update && x.MissionId.HasValue &&
                        x.ChangeType.GetValueOrDefault() == global::Common.Enums.EntityEnums.MessageChangeTypeEnum.Mission)
                ) &&
                global::Common.Enums.EntityEnums.MessageCategoryEnumHelper.ShouldNumberMessageByCategory(x.MessageCategoryEnum)
        )
        .OrderBy(x => x.CreateDate);

        foreach (var change in changes)
        {
            // Only the message and site IDs are passed on; the container's TryAdd takes no
            // separate key here.
            assignMessageNumberRequestContainer.TryAdd(new AssignMessageNumberRequestDto(change.MessageId, change.SiteId));
        }
    }

    /// <summary>
    /// Projects just the ID fields, so the whole entity is not loaded. FirstOrDefaultAsync gives
    /// null when no row matches, which the Add overloads use to skip unknown IDs.
    /// </summary>
    private async Task<MessageInfo?> GetMessageInfo(Guid messageId)
    {
        var messageInfo = await messageRepository.GetMany(x => x.Id == messageId)
        .Select(x => new MessageInfo
        {
            Id = x.Id,
            MissionId = x.MissionId,
            ParentMessageId = x.ParentMessageId,
            SiteId = x.SiteId,
            RelatedMissionId = x.RelatedMissionId
        }).FirstOrDefaultAsync();

        return messageInfo;
    }

    private async Task<IEnumerable<MessageInfo>> GetMessageInfo(IEnumerable<Guid> messageIds)
    {
        // The ID list is passed to Contains in the query, so the database returns each matching
        // row once. RelatedMissionId is not selected here, so it stays null on these results.
        var message = await messageRepository.GetMany(x => messageIds.Contains(x.Id))
        .Select(x => new MessageInfo
        {
            Id = x.Id,
            MissionId = x.MissionId,
            ParentMessageId = x.ParentMessageId,
            SiteId = x.SiteId
        }).ToListAsync();

        return message;
    }

    /// <summary>
    /// Lightweight projection holding only the fields the event constructors need.
    /// </summary>
    private class MessageInfo
    {
        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public Guid? MissionId { get; set; }
        public Guid? ParentMessageId { get; set; }
        public Guid? RelatedMissionId { get; set; }
    }
}
