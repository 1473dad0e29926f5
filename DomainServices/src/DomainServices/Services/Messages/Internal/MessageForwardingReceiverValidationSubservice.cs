/*
 * Checks that every receiver chosen for forwarding a message is allowed, throwing a validation
 * error otherwise. ValidateReceivers picks a path by message category. For CRM tasks, the
 * receivers are converted to CRM task receiver contracts and handed to the CRM task validation
 * subservice. Messages, notes, information notes and external messages are instead checked one at
 * a time against the possible forward receivers computed for the current user's session. Before
 * that comparison, the matching subservice decides which kind of receiver each entry is.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Mission.Crm;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Interfaces.Mission;
using DomainServices.Security.Sessions;
using DomainServices.Services.Messages.Internal.MessageReceivers;

namespace DomainServices.Services.Messages.Internal;

internal class MessageForwardingReceiverValidationSubservice(
    IUserSessionManager userSessionManager,
    IMessageReceiverSubservice messageReceiverSubservice,
    IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice,
    ICrmTaskReceiverValidationSubservice crmTaskReceiverValidationSubservice)
    : IMessageForwardingReceiverValidationSubservice
{
    public async Task ValidateReceivers(Message messageToForward, Guid missionId, IEnumerable<ForwardMessageReceiverContract> receivers, bool isQualityManager, bool isAssistant)
    {
        if (receivers == null)
        {
            // Null is rejected before dispatch. An empty sequence raises nothing on the message
            // path, because the loop below never runs.
            throw new ArgumentNullException(nameof(receivers));
        }

        switch (messageToForward.Category)
        {
            case MessageCategoryEnum.Message:
            case MessageCategoryEnum.Note:
            case MessageCategoryEnum.InformationNote:
            case MessageCategoryEnum.ExternalMessage:
                await ValidateMessageForwardReceivers(messageToForward.Id, missionId, receivers, isQualityManager, isAssistant);
                break;
            case MessageCategoryEnum.CrmTask:
                await ValidateCrmMessageForwardReceivers(missionId, receivers);
                break;
            default:
                // Categories not listed here cannot be forwarded through this check.
                throw new NotSupportedException();
        }
    }

    private async Task ValidateCrmMessageForwardReceivers(Guid missionId, IEnumerable<ForwardMessageReceiverContract> receivers)
    {
        // Only role, department and group ids are carried over. Text and IsExternalRole are
        // dropped, so the CRM check never sees free-text or external-role flags.
        var crmTaskReceivers = receivers.Select(r => new AddCrmTaskReceiverContract
        {
            RoleId = r.RoleId,
            DepartmentId = r.DepartmentId,
            ReceiverGroupId = r.ReceiverGroupId
        }).ToList();

        await crmTaskReceiverValidationSubservice.ValidateOnlyNewReceiversCollection(missionId, crmTaskReceivers);
    }

    private async Task ValidateMessageForwardReceivers(Guid messageId, Guid missionId, IEnumerable<ForwardMessageReceiverContract> receivers, bool isQualityManager, bool isAssistant)
    {
        // The session's DepartmentStationId serves twice: it narrows the possible receivers here,
        // and below it decides which rule matches a role receiver.
        var currentUserSession = await userSessionManager.GetCurrentUserSession();
        var possibleReceivers = await messageReceiverSubservice.GetMessagePossibleForwardReceivers(messageId, missionId, currentUserSession.DepartmentStationId, isQualityManager, isAssistant);
        // Materialised once because the list is scanned again for every receiver.
        var possibleMsgReceivers = possibleReceivers.ToList();

        foreach (var receiver in receivers)
        {
            var matchingReceiverType = messageReceiverTypeMatchingSubservice.GetMatchingReceiverType(new MessageReceiverTypeMatchingDto
            {
                RoleId = receiver.RoleId,
                DepartmentId = receiver.DepartmentId,
                ReceiverGroupId = receiver.ReceiverGroupId,
                Text = receiver.Text,
                IsExternalRole = receiver.IsExternalRole
            });

            // A kind not handled by the switch leaves this false, so such a receiver is rejected.
            var isValid = false;
            switch (matchingReceiverType)
            {
                case MessageReceiverKindEnum.Role:
                    if (!receiver.IsExternalRole)
                    {
                        if (!currentUserSession.DepartmentStationId.HasValue)
                        {
                            // Without a department station, roles are matched by role id alone,
                            // ignoring the receiver's DepartmentId.
                            isValid = possibleMsgReceivers.OfType<MessageRoleReceiverContract>().Any(r => r.Id == receiver.RoleId);
                        }
                        else
                        {
                            // With a station, a role passes in one of two ways. It can sit as a
                            // child of the department entry with the receiver's DepartmentId, or
                            // it can be a role entry whose role and department ids both match. For
                            // example, RoleId R with DepartmentId D passes if department D lists
                            // child role R, or if a role entry R carries DepartmentId D.
                            isValid = possibleMsgReceivers.Any(r => r switch
                            {
                                MessageDepartmentReceiverContract dr when dr.Id == receiver.DepartmentId => dr.Children.OfType<MessageRoleReceiverContract>().Any(c => c.Id == receiver.RoleId),
                                MessageRoleReceiverContract cr when cr.Id == receiver.RoleId && cr.DepartmentId == receiver.DepartmentId => true,
                                _ => false
                            });
                        }
                    }
                    else
                    {
                        // External roles match only role entries flagged IsExternal, whatever the
                        // department.
                        isValid = possibleMsgReceivers.OfType<MessageRoleReceiverContract>().Any(r => r.Id == receiver.RoleId && r.IsExternal);
                    }

                    break;
                case MessageReceiverKindEnum.Department:
                    isValid = possibleMsgReceivers.Any(r => r is MessageDepartmentReceiverContract && r.Id == receiver.DepartmentId);
                    break;
                case MessageReceiverKindEnum.ReceiverGroup:
                    isValid = possibleMsgReceivers.Any(r => r is MessageGroupReceiverContract && r.Id == receiver.ReceiverGroupId);
                    break;
                case MessageReceiverKindEnum.Text:
                    // Free-text receivers are accepted without consulting the possible receivers.
                    isValid = true;
                    break;
            }

            if (!isValid)
            {
                // The first failing receiver stops validation. The error is reported against the
                // receivers member with a translated message key.
                throw new ValidationErrorException(
                    new ValidationError()
                    {
                        MemberName = nameof(receivers), ClientMessage = new TranslatedClientMessage(nameof(DomainServices.Contracts.TranslationSource.MessageForm_InvalidReceiver))
                    });
            }
        }
    }
}
