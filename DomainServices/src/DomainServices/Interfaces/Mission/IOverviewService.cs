using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Overview;
using DomainServices.Dto.Messages;
using Common.Roles;

namespace DomainServices.Interfaces.Mission;

/// <summary>
/// Data for the overview screen: form, filtered messages, and sender and receiver options.
/// </summary>
public interface IOverviewService
{
    Task<OverviewGetFormContract> GetForm();

    Task<GetOverviewMessagesContract> GetMessages(OverviewFilterContract filter);

    /// <summary>
    /// The multi-mission flag controls whether the sender and receiver lists extend beyond one
    /// mission.
    /// </summary>
    Task<MessageSenderReceiverDto> GetSenderAndReceiver(Guid missionId, bool isMultiMission);

    /// <summary>
    /// Evaluates whether any of the provided active role ids can update message flags.
    /// </summary>
    Task<bool> CanUpdateFlagForAnyActiveRole(IEnumerable<Guid> activeRoleIds, RoleFunctionEnum function);
}
