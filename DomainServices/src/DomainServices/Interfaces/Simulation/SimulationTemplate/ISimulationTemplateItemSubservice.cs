/*
 * Resolves sender and receiver entities for simulation messages from DTOs, and changes
 * event-linked message values: per-message event settings, joker conversion with optional start
 * and end dates, and timeline visibility.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Messages.Senders;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;

namespace DomainServices.Interfaces.Simulation.SimulationTemplate;

public interface ISimulationTemplateItemSubservice
{
    Task<SimulationMessageSender> GetSender(AddMessageSenderDto senderDto);

    Task<SimulationMessageReceiver> GetReceiver(AddMessageReceiverDto receiverDto);

    /// <summary>
    /// Both eventId and messageDateTime may be null, while the three booleans must always be given.
    /// </summary>
    Task SetEventValuesForMessage(
        Guid? eventId,
        bool showInTimeline,
        DateTime? messageDateTime,
        bool notUsed,
        bool isJoker);

    Task ChangeEventMessagesToJoker(Guid eventId, DateTime? startEventDateTime, DateTime? endEventDateTime);

    Task ChangeEventMessagesShowInTimeline(Guid eventId, bool showInTimeline);
}
