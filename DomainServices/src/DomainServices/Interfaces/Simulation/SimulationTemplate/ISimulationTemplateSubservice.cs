/*
 * Supplies lookup data for the simulation template form: priority and message-type selections
 * derived from a template contract, event and message priority lists, the template's day list, and
 * sender, receiver and responsible-role data. Selections, priority lists, days and single sender
 * or receiver contracts are synchronous; message types, sender and receiver lists and responsible
 * roles load asynchronously.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Messages.Senders;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;

namespace DomainServices.Interfaces.Simulation.SimulationTemplate;
using Mission = DomainModel.Entitites.Mission;

public interface ISimulationTemplateSubservice
{
    /// <summary>
    /// Takes the item type in addition to the parameters of both the event and message variants
    /// below, so callers can pass either kind through one signature.
    /// </summary>
    SimulationMessagePriorityContract GetSelectedPriority(GetSimulationTemplateContract contract, SimulationItemTypeEnum simulationItemType, MessagePriorityEnum? priority, bool isJoker, string number);

    SimulationMessagePriorityContract GetSelectedPriorityForEvent(GetSimulationTemplateContract contract, bool isJoker, string number);

    SimulationMessagePriorityContract GetSelectedPriorityForMessage(GetSimulationTemplateContract contract, MessagePriorityEnum? priority, bool isJoker);

    SimulationMessageTypeContract GetSelectedMessageType(GetSimulationTemplateContract contract, SimulationItemTypeEnum simulationItemType, Guid? messageTypeId);

    /// <summary>
    /// The event number is optional here, and the message priority list takes no arguments at all.
    /// </summary>
    List<SimulationMessagePriorityContract> GetSimulationEventPriorities(string eventNumber = "");

    List<SimulationMessagePriorityContract> GetSimulationMessagePriorities();

    /// <summary>
    /// Works synchronously from a search contract and a mission entity the caller already holds.
    /// </summary>
    List<GetSimulationTemplateDayContract> CalculateSimulationTemplateDays(GetSimulationTemplateSearchContract searchContract, Mission missionSimulation);

    Task<List<SimulationMessageTypeContract>> GetSimulationMessageTypes();

    Task<GetMessageFormSendersContract> GetSenders(Guid missionId, UserSessionContract userSession);

    Task<GetMessageFormReceiversContract> GetReceivers(Guid id, UserSessionContract userSession);

    /// <summary>
    /// GetReceiver and GetSender share one shape: an id, optional mission resource, organogram area
    /// and role ids, and a text.
    /// </summary>
    MessageReceiverContract GetReceiver(Guid id, Guid? missionResourceId, Guid? organogramAreaId, Guid? roleId, string text);

    MessageSenderContract GetSender(Guid id, Guid? missionResourceId, Guid? organogramAreaId, Guid? roleId, string text);

    Task<List<SimulationMessageResponsibleRoleContrat>> GetResponsibleRoles(Guid simulationTemplateId);
}
