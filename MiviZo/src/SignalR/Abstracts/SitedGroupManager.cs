/*
 * Wraps a SignalR IGroupManager and normalizes every group name with TopicHelpers before
 * delegating. As a result, "central/logistic/stock/" and "/central/logistic/stock" join the same
 * group, matching the keys the subscription store keeps.
 */
using System.Threading.Tasks;
using System.Threading;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Abstracts;

public class SitedGroupManager : IGroupManager
{
    private readonly IGroupManager _baseGroupManager;

    public SitedGroupManager(IGroupManager baseGroupManager, HubCallerContext context) =>
        _baseGroupManager = baseGroupManager;

    public Task AddToGroupAsync(string connectionId, string groupName, CancellationToken cancellationToken = default)
    {

        groupName = TopicHelpers.Normalize(groupName);
        return _baseGroupManager.AddToGroupAsync(connectionId, groupName, cancellationToken);
    }
    public Task RemoveFromGroupAsync(string connectionId, string groupName, CancellationToken cancellationToken = default)

    {
        groupName = TopicHelpers.Normalize(groupName);
        return _baseGroupManager.RemoveFromGroupAsync(connectionId, groupName, cancellationToken);
    }
}
