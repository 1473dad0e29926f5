/*
 * Checks that the receivers requested for a CRM task on a mission are among the receivers the
 * current user may address. Both public entry points read the current user session, load the
 * possible receivers for the mission and the user's department station, and pass them to
 * ValidateReceivers. ValidateReceivers flattens the nested receiver tree and tests each requested
 * receiver against it, according to the kind the matching subservice assigns. Only the
 * complete-collection path first checks, when every receiver is a receiver group, that those
 * groups hold at least one role or station member. Failures are thrown as ValidationErrorException
 * with a translated message key.
 */
namespace DomainServices.Services.MissionServices;

using global::Common;
using global::Common.Enums.EntityEnums;
using global::Common.Exceptions;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Mission.Crm;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

internal class CrmTaskReceiverValidationSubservice : ICrmTaskReceiverValidationSubservice
{
    private readonly IUserSessionManager userSessionManager;

    private readonly IMessageReceiverSubservice messageReceiverSubservice;

    private readonly IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice;

    /// <summary>
    /// Used only by the group member check, to read the members of the requested receiver groups.
    /// </summary>
    private readonly IRepository<MessageReceiverGroup> messageReceiverGroupRepository;

    public CrmTaskReceiverValidationSubservice(
        IUserSessionManager userSessionManager,
        IMessageReceiverSubservice messageReceiverSubservice,
        IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice,
        IRepository<MessageReceiverGroup> messageReceiverGroupRepository)
    {
        this.userSessionManager = userSessionManager;
        this.messageReceiverSubservice = messageReceiverSubservice;
        this.messageReceiverTypeMatchingSubservice = messageReceiverTypeMatchingSubservice;
        this.messageReceiverGroupRepository = messageReceiverGroupRepository;
    }

    /// <summary>
    /// Validates the full receiver list of a task. The null check comes first so that the All call
    /// below never sees null.
    /// </summary>
    public async Task ValidateCompleteReceiversCollection(Guid missionId, IEnumerable<AddCrmTaskReceiverContract> allTaskReceivers)
    {
        if (allTaskReceivers == null)
        {
            throw new ArgumentNullException(nameof(allTaskReceivers));
        }

        // An empty collection also satisfies All, then yields no group members and is rejected by
        // the member check.
        if (allTaskReceivers.All(r => r.ReceiverGroupId.HasValue))
        {
            await this.CheckIfMessageGroupHasOnlyTextMembers(allTaskReceivers);
        }

        var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
        // Possible receivers depend on the session's department station, so the session must be
        // read before this call.
        var possibleReceivers = await this.messageReceiverSubservice.GetCrmTaskPossibleReceivers(missionId, currentUserSession.DepartmentStationId);
        this.ValidateReceivers(allTaskReceivers, currentUserSession, possibleReceivers);
    }

    /// <summary>
    /// Works like the complete-collection check but skips the group member check.
    /// </summary>
    public async Task ValidateOnlyNewReceiversCollection(Guid missionId, IEnumerable<AddCrmTaskReceiverContract> newTaskReceivers)
    {
        if (newTaskReceivers == null)
        {
            throw new ArgumentNullException(nameof(newTaskReceivers));
        }

        var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
        var possibleReceivers = await this.messageReceiverSubservice.GetCrmTaskPossibleReceivers(missionId, currentUserSession.DepartmentStationId);
        this.ValidateReceivers(newTaskReceivers, currentUserSession, possibleReceivers);
    }

    /// <summary>
    /// Walks the receiver tree depth first, yielding each node before its descendants. Only
    /// department contracts are descended into, and a null Children list ends that branch. For a
    /// department D with role child R1 and sub-department S holding R2, the order is D, R1, S, R2.
    /// Evaluation is lazy, so source is enumerated only when the result is.
    /// </summary>
    internal static IEnumerable<IMessageReceiver> Flatten(IEnumerable<IMessageReceiver> source)
    {
        foreach (var receiver in source)
        {
            yield return receiver;

            if (receiver is MessageDepartmentReceiverContract departmentContract && departmentContract.Children != null)
            {
                foreach (var child in Flatten(departmentContract.Children))
                {
                    yield return child;
                }
            }
        }
    }

    private void ValidateReceivers(IEnumerable<AddCrmTaskReceiverContract> receivers, UserSessionContract currentUserSession, IEnumerable<IMessageReceiver> possibleReceivers)
    {
        // Materialised once because each receiver below searches it up to three times.
        var allPossibleReceivers = Flatten(possibleReceivers).ToList();
        foreach (var receiver in receivers)
        {
            // The kind is derived from which of the three ids the receiver carries.
            var matchingType = this.messageReceiverTypeMatchingSubservice.GetMatchingReceiverType(
                new MessageReceiverTypeMatchingDto
                {
                    RoleId = receiver.RoleId,
                    DepartmentId = receiver.DepartmentId,
                    ReceiverGroupId = receiver.ReceiverGroupId,
                });

            var isValid = false;
            switch (matchingType)
            {
                // The conditional operator binds more loosely than ||, so both checks joined by ||
                // form the branch used when the session has a station.
                case MessageReceiverKindEnum.Role:
                    // A user without a department station matches a role by id alone. With a
                    // station, the role must sit under the named department's children or carry
                    // that department id itself. A department entry with no child list holds
                    // no roles.
                    isValid = currentUserSession.DepartmentStationId == null ?
                        allPossibleReceivers.Any(r => r is MessageRoleReceiverContract roleContract && roleContract.Id == receiver.RoleId) :
                        allPossibleReceivers.Any(r => r is MessageDepartmentReceiverContract departmentContract &&
                                                      departmentContract.Id == receiver.DepartmentId &&
                                                      departmentContract.Children != null &&
                                                      departmentContract.Children.OfType<MessageRoleReceiverContract>().Any(c => c.Type == MessageReceiverKindEnum.Role && c.Id == receiver.RoleId)) ||
                    allPossibleReceivers.Any(r => r is MessageRoleReceiverContract roleContract &&
                                                  roleContract.Id == receiver.RoleId && roleContract.DepartmentId == receiver.DepartmentId);
                    break;
                case MessageReceiverKindEnum.Department:
                    isValid = allPossibleReceivers.Any(r => r is MessageDepartmentReceiverContract departmentContract && departmentContract.Id == receiver.DepartmentId);
                    break;
                case MessageReceiverKindEnum.ReceiverGroup:
                    isValid = allPossibleReceivers.Any(r => r is MessageGroupReceiverContract groupContract && groupContract.Id == receiver.ReceiverGroupId);
                    break;
                // Any other kind leaves isValid false, so the receiver is rejected.
                default:
                    break;
            }

            // The first invalid receiver stops validation, and later receivers are not examined.
            if (!isValid)
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(receivers),
                    ClientMessage = new TranslatedClientMessage("MessageForm_InvalidReceiver"),
                });
            }
        }
    }

    /// <summary>
    /// Passes when at least one member across all requested groups has a role or a department
    /// station. Members with neither, such as those with only an email, count as text receivers.
    /// The test spans the groups together, so one group with a role member lets a text-only group
    /// through.
    /// </summary>
    private async Task CheckIfMessageGroupHasOnlyTextMembers(IEnumerable<AddCrmTaskReceiverContract> receivers)
    {
        // Ids stay nullable here; the caller reaches this method only when every receiver has a
        // group id.
        var receiverGroupIds = receivers.Select(x => x.ReceiverGroupId);

        var receiverGroupMembers = await this.messageReceiverGroupRepository
            .GetMany(d => receiverGroupIds.Contains(d.Id))
            .Include(x => x.Members)
            .SelectMany(x => x.Members)
            .Select(x => new
            {
                x.RoleId,
                x.DepartmentStationId,
                x.Email,
            })
            .ToListAsync();

        // A result with no members at all, as with group ids that match no stored group, also
        // fails this test.
        if (!receiverGroupMembers.Any(f => f.DepartmentStationId != null || f.RoleId != null))
        {
            throw new ValidationErrorException(new ValidationError()
            {
                MemberName = nameof(receivers),
                ClientMessage = new TranslatedClientMessage("MessageForm_MessageNotSended_DueToMemberGroup_OnlyTextReceivers"),
            });
        }
    }
}
