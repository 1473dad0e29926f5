/*
 * Declares the message operations of the REST layer. It combines the filtered and mission-scoped
 * base members with updates, processing-status changes, receiver lookups, a viewed flag and
 * forwarding. Most members take the mission id as a separate argument.
 */
using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.FilterModels;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;

namespace MiviZo.RestApi.Interfaces;

public interface IMessageRestApiService : IBaseFilterMissionRestApiService<MessageRestApiContract, MessageFilterModel>, IBaseMissionRestApiService<MessageRestApiContract>
{
    Task<OperationResultContract> Update(MessageUpdateRestApiContract contract, Guid missionId);

    Task<OperationResultContract> ChangeProcessingStatus(MessageStatusProcessingRestApiContract contract, Guid missionId);

    Task<List<RoleReceiverRestApiContract>> GetRoleReceiver(Guid missionId);

    Task<OperationResultContract> SetViewedByReceiver(Guid messageId, Guid missionId);

    /// <summary>
    /// Building the forward form needs three keys: the message, the mission and the role.
    /// </summary>
    Task<GetForwardMessageFormContract> ForwardMessageForm(Guid messageId, Guid missionId, Guid roleId);

    /// <summary>
    /// Unlike its neighbours, this takes no separate mission id, so the contract is its only input.
    /// </summary>
    Task<OperationResultContract> ForwardMessage(ForwardMessageContract forwardMessageContract);

    Task<AddOperationResultContract> AddUpdate(MessageLogicRestApiContract model, Guid missionId);
}
