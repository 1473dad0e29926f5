/*
 * Decides how a message whose receiver is an organogram area is delivered. DoesMatch recognises
 * the receiver by its DTO type. CalculateTransportWay goes through ShouldUseEmail, which reads the
 * site setting first, and then HasEmail, which queries the area only when that setting is on. The
 * chosen way is turned into a result through MessageTransportWayResultConfiguration.Get.
 */
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal.MessageTransportWays;
using Common.Enums.EntityEnums;

using DomainModel.Entitites;

using Framework.DataAccess.DataContext.Repositories;

using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal.MessageTransportWays
{
    /// <summary>
    /// Picks the transport way for messages addressed to an organisational unit; the e-mail route
    /// is chosen only when the requested way is Email, the site setting is on and the unit
    /// has an address.
    /// </summary>
    internal class OrganogramAreaTransportWayLogic : BaseTransportWayLogic, IReceiverTransportWayLogic
    {
        private readonly DomainServices.Settings.Sites.ISiteSettingsProvider siteSettingsProvider;
        private readonly IRepository<OrganogramArea> organogramAreaRepository;

        public OrganogramAreaTransportWayLogic(
            DomainServices.Settings.Sites.ISiteSettingsProvider siteSettingsProvider, IRepository<OrganogramArea> organogramAreaRepository)
        {
            this.siteSettingsProvider = siteSettingsProvider;
            this.organogramAreaRepository = organogramAreaRepository;
        }

        public bool DoesMatch(MessageReceiverDto messageReceiverDto)
        {
            if (messageReceiverDto == null)
            {
                throw new ArgumentNullException(nameof(messageReceiverDto));
            }

            return messageReceiverDto is OrganogramAreaMessageReceiverDto;
        }

        public async Task<MessageTransportWayResultDto> CalculateTransportWay(MessageDto message, MessageCategoryEnum msgCategory)
        {
            // The cast yields null for any other receiver type, which is rejected with an
            // ArgumentException naming the actual type.
            var organogramAreaReceiver = message.Receiver as OrganogramAreaMessageReceiverDto;

            if (organogramAreaReceiver == null)
            {
                throw new ArgumentException("Invalid message receiver type provided: " + message.Receiver.GetType().Name);
            }

            // The && short-circuits, so the site setting and the database are consulted only when
            // Email was requested; any other request skips both lookups.
            var shouldUseEmail = message.TransportWay == MessageTransportWayEnum.Email &&
                await ShouldUseEmail(organogramAreaReceiver.OrganogramAreaId);

            // A requested way outside availableTransportWays falls back to Radio
            // instead of being passed on.
            var transportWay = shouldUseEmail ? MessageTransportWayEnum.Email :
                (availableTransportWays.Contains(message.TransportWay)
                    ? message.TransportWay
                    : MessageTransportWayEnum.Radio);

            // Example: Email requested with the setting off makes shouldUseEmail false, yet the
            // way still becomes Email if the inherited availableTransportWays lists it, and Radio
            // otherwise.
            return MessageTransportWayResultConfiguration.Get(transportWay);
        }

        private async Task<bool> ShouldUseEmail(Guid organogramAreaId)
        {
            // Reading the setting first means the area query in HasEmail runs only when e-mail
            // delivery is switched on for the site.
            var shouldSendViaEmail = await siteSettingsProvider.GetValueAsync(x => x.SendOrganogramResourceMessagesViaEmailSetting);
            return shouldSendViaEmail && await HasEmail(organogramAreaId);
        }

        private async Task<bool> HasEmail(Guid organogramAreaId)
        {
            // Only the Email column is projected; an unknown area ID gives null from
            // FirstOrDefaultAsync and so counts as having no address instead of throwing.
            var email = await organogramAreaRepository.GetMany(x => x.Id == organogramAreaId)
                .Select(x => x.Email)
                .FirstOrDefaultAsync();
            // Only null and empty are excluded here, so a whitespace-only address counts as
            // present.
            return !string.IsNullOrEmpty(email);
        }
    }
}
