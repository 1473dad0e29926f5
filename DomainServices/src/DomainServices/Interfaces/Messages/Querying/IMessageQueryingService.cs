using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.MessageExistence;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Notifications.Grpc;

namespace DomainServices.Interfaces.Messages.Querying;

/// <summary>
/// Implements IDisposable, so callers own the instance and must dispose it after use.
/// </summary>
public interface IMessageQueryingService : IDisposable
{
    /// <summary>
    /// Loads one message by id with its full contract.
    /// </summary>
    Task<GetMessageContract> GetMessage(Guid messageId);

    /// <summary>
    /// Asynchronously checks the existence of messages for a given mission.
    /// </summary>
    /// <param name="filter">The message existence filter.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the existence status of messages.</returns>
    Task<MessageExistenceContract> CheckMessageExistence(MessageExistenceFilterContract filter);

    /// <summary>
    /// Like CheckMessageExistence, but the result also carries message status.
    /// </summary>
    Task<MessageExistenceWithStatusContract> CheckMessageExistenceWithStatus(MessageExistenceFilterContract filter);

    /// <summary>
    /// Asynchronously retrieves a collection of new messages related to a specified mission.
    /// </summary>
    /// <param name="missionId">The ID of the mission.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the new messages.</returns>
    Task<IList<GetNewsMessageContract>> GetNewsMessages(Guid missionId);

    /// <summary>
    /// Asynchronously retrieves a collection of message receivers based on the provided CC criteria.
    /// </summary>
    /// <param name="contract">The CC recipients criteria to filter messages.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the message receivers.</returns>
    Task<List<string>> GetCcReceivers(GetMessageCcReceiversContract contract);

    /// <summary>
    /// Asynchronously retrieves Dorbevex messages.
    /// </summary>
    /// <param name="offsetDate">The offset date for retrieving prepared messages.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a list of <see cref="DorbevexMessageContract"/>.</returns>
    Task<List<DorbevexMessageContract>> GetDorbevexMessages(DateTime offsetDate);

    /// <summary>
    /// Asynchronously retrieves a list of all Tetra messages in the specified state.
    /// </summary>
    /// <param name="offsetDate">The offset date for retrieving prepared messages.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a list of all Tetra messages.</returns>
    Task<List<AddMessageTetraNotification>> GetTetraMessages(DateTime offsetDate);
}
