using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages.Querying;

namespace DomainServices.Interfaces.Messages.Querying;

/// <summary>
/// Service responsible for loading messages with all their attachments efficiently.
/// </summary>
public interface IMessageDtoLoadingService
{
    /// <summary>
    /// Loads messages with all their related data including attachments, documents, explosives, etc.
    /// </summary>
    /// <param name="messagesQuery">The IQueryable of messages to load</param>
    /// <param name="roleId">The role ID for security attachment filtering (optional)</param>
    /// <returns>List of MessageDto objects with loaded attachments</returns>
    Task<List<MessageDto>> Load(
        IQueryable<Message> messagesQuery,
        Guid? roleId);
}
