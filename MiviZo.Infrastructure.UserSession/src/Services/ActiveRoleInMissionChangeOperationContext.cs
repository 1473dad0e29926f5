/*
 * Collects role-in-mission change records during an operation and, when disposed, turns them into
 * follow-up requests for message existence and for available message receivers and senders. Add
 * can be called from several threads because the records sit in a ConcurrentBag. Nothing is queued
 * until Dispose, so the context must be disposed after the last Add.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using MiviZo.Infrastructure.UserSession.Interfaces;
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Dto.Security;
using DomainServices.Interfaces.Messages.RequestHandling;

namespace MiviZo.Infrastructure.UserSession.Services;

internal class ActiveRoleInMissionChangeOperationContext : IActiveRoleInMissionChangeOperationContext, IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IMessageExistenceRequestContainer messageExistenceRequestContainer;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IAvailableMessageReceiversAndSendersRequestContainer availableMessageReceiversAndSendersRequestContainer;
    private readonly ConcurrentBag<ActiveRoleInMissionChangeOperationInfoDto> items;

    public ActiveRoleInMissionChangeOperationContext(IMessageExistenceRequestContainer messageExistenceRequestContainer, IAvailableMessageReceiversAndSendersRequestContainer availableMessageReceiversAndSendersRequestContainer)
    {
        this.messageExistenceRequestContainer = messageExistenceRequestContainer;
        this.availableMessageReceiversAndSendersRequestContainer = availableMessageReceiversAndSendersRequestContainer;
        items = new ConcurrentBag<ActiveRoleInMissionChangeOperationInfoDto>();
    }

    public void Add(ActiveRoleInMissionChangeOperationInfoDto item)
    {
        items.Add(item);
    }

    public void Dispose()
    {
        // Duplicates collapse by mission, site and user: records (M1,S1,U1), (M1,S1,U1) and
        // (M1,S1,U2) form two groups, so each container receives two TryAdd calls, both keyed by
        // M1.
        var itemsGroupedByMissionSiteAndUserId = items.GroupBy(item => new { item.MissionId, item.SiteId, item.UserId });
        foreach (var group in itemsGroupedByMissionSiteAndUserId)
        {
            messageExistenceRequestContainer.TryAdd(
                group.Key.MissionId,
                new MessageExistenceRequestDto(
                    group.Key.MissionId,
                    group.Key.SiteId,
                    group.Key.UserId
                )
            );
            // This request carries only mission and site, so groups that differ just by user yield
            // identical requests.
            availableMessageReceiversAndSendersRequestContainer.TryAdd(
                group.Key.MissionId,
                new AvailableMessageReceiversAndSendersRequestDto(
                    group.Key.MissionId,
                    group.Key.SiteId
                )
            );
        }
    }
}
