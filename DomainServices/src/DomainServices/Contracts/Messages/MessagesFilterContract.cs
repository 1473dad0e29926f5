using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Messages;

/// <summary>
/// Page request for one mission's messages.
/// </summary>
public class MessagesFilterContract : InfiniteLoaderPaginationContract
{
    /// <summary>
    /// If not set we will query messages for role that belongs to currently authenticated user
    /// </summary>
    public Guid? RoleId { get; set; }

    public Guid MissionId { get; set; }
}
