/*
 * Decides how a message addressed to a role is delivered. While a synchronization event is being
 * handled, a transport way carried by the first unprocessed message template takes precedence.
 * Otherwise CalculateTransportWay loads the role through GetRole and collects the role IDs that
 * userSessionManager reports as active in the message's mission. It then applies a fixed
 * precedence over the role's functions, its outbox address and the requested way. DoesMatch
 * recognises the receiver purely by its DTO type.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Synchronization.Messages.InformationAndTemplates;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal.MessageTransportWays;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Framework.DataAccess;

using MiviZo.Infrastructure.UserSession.Contracts;

using DomainServices.Security.Sessions;
using System.Linq;
using DomainServices.Interfaces.Synchronization.Messages;

namespace DomainServices.Services.Messages.Internal.MessageTransportWays
{
    internal class RoleTransportWayLogic : BaseTransportWayLogic, IReceiverTransportWayLogic
    {
        private readonly IRepository<Role> roleRepository;
        private readonly IUserSessionManager userSessionManager;

        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

        public RoleTransportWayLogic(IRepository<Role> roleRepository, IUserSessionManager userSessionManager, IMessageSynchronizationContextProvider messageSynchronizationContextProvider)
        {
            this.roleRepository = roleRepository;
            this.userSessionManager = userSessionManager;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        }

        public bool DoesMatch(MessageReceiverDto messageReceiverDto)
        {
            if (messageReceiverDto == null)
            {
                throw new ArgumentNullException(nameof(messageReceiverDto));
            }

            return messageReceiverDto is RoleMessageReceiverDto;
        }

        public async Task<MessageTransportWayResultDto> CalculateTransportWay(MessageDto message, MessageCategoryEnum msgCategory)
        {
            var roleReceiver = message.Receiver as RoleMessageReceiverDto;

            if (roleReceiver == null)
            {
                throw new ArgumentException("Invalid message receiver type provided: " + message.Receiver.GetType().Name);
            }

            // The context is fetched with false here, and a null context counts as not
            // synchronizing; only inside an event is it fetched again with true to read the
            // template.
            if (messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent ?? false)
            {
                var infoTemplate = messageSynchronizationContextProvider.GetContext(true).GetFirstUnprocessedTemplate(typeof(Message)) as MessageSynchronizationMessageCreationInfoTemplateContract;

                // If the template is absent, is not a
                // MessageSynchronizationMessageCreationInfoTemplateContract, or carries no
                // TransportWay, control falls through to the role-based calculation.
                if (infoTemplate?.InfoContract.TransportWay.HasValue ?? false)
                    return MessageTransportWayResultConfiguration.Get(infoTemplate.InfoContract.TransportWay.Value);
            }

            // GetRole throws InvalidOperationException for an unknown ID, so a missing role yields
            // no transport way at all.
            var receiverRole = await GetRole(roleReceiver.RoleId);

            // With no MissionId the array is empty, so hasCurrentUserActiveRole is false and the
            // outbox-address rule below can apply to any role that has an address.
            Guid[] secondUserRoleInMission = message.MissionId == null ? [] : (await userSessionManager.GetAnyDepartmentActiveRolesInMission(message.MissionId.Value, false))
                .Select(r => r.RoleId)
                .ToArray();

            var roleIds = secondUserRoleInMission;
            var hasCurrentUserActiveRole = roleIds.Contains(receiverRole.Id);

            // RoleFunctions is built from the role's Functions value and supplies the
            // ExternalRole, ExternalUserViaEmailRole and DorbevexRole flags tested below.
            var roleFunctions = new RoleFunctions(receiverRole.Functions);

            // Order matters: external roles always get Email; otherwise a role the current
            // user does not hold that has an outbox address also gets Email; only then is
            // the Dorbevex role or the requested way considered.
            var transportWay = roleFunctions.ExternalRole || roleFunctions.ExternalUserViaEmailRole ? MessageTransportWayEnum.Email :
                !(hasCurrentUserActiveRole || string.IsNullOrWhiteSpace(receiverRole.OutboxEmail)) ? MessageTransportWayEnum.Email :
                roleFunctions.DorbevexRole ? MessageTransportWayEnum.Dorbevex :
                availableTransportWays.Contains(message.TransportWay) ? message.TransportWay : MessageTransportWayEnum.Radio;


            // Example: a non-external role with OutboxEmail set that the current user holds in the
            // mission skips the outbox rule; a Dorbevex role then gets Dorbevex, and any other
            // role gets the requested way or Radio.
            return MessageTransportWayResultConfiguration.Get(transportWay);
        }

        private async Task<Role> GetRole(Guid roleId)
        {
            // SingleOrDefaultAsync throws if more than one role shares the ID; no match yields
            // null, which is handled below.
            var role = await roleRepository.GetAll()
                .SingleOrDefaultAsync(r => r.Id == roleId);

            if (role == null)
            {
                throw new InvalidOperationException($"No matching role found. ID: {roleId}");
            }

            return role;
        }
    }
}
