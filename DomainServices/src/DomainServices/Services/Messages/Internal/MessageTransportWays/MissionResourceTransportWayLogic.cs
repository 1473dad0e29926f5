/*
 * Picks the transport way for messages addressed to a mission resource, using data loaded from the
 * database and a site setting. CalculateTransportWay first loads whether the resource has an email
 * address and any device with a monitoring id, then chooses between TetraSds, Email, the requested
 * way and Radio, and finally attaches the chosen way's configured asynchronous flag.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal.MessageTransportWays;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainModel.Entitites;

namespace DomainServices.Services.Messages.Internal.MessageTransportWays;

internal class MissionResourceTransportWayLogic : BaseTransportWayLogic, IReceiverTransportWayLogic
{
    private readonly ISiteSettingsProvider siteSettingsProvider;
    private readonly IRepository<MissionResource> missionResourceRepository;

    public MissionResourceTransportWayLogic
    (
        ISiteSettingsProvider siteSettingsProvider, IRepository<MissionResource> missionResourceRepository
    )
    {
        this.siteSettingsProvider = siteSettingsProvider;
        this.missionResourceRepository = missionResourceRepository;
    }

    public bool DoesMatch(MessageReceiverDto messageReceiverDto)
    {
        if (messageReceiverDto == null)
            throw new ArgumentNullException(nameof(messageReceiverDto));

        return messageReceiverDto is MissionResourceMessageReceiverDto;
    }

    public async Task<MessageTransportWayResultDto> CalculateTransportWay(MessageDto message, MessageCategoryEnum categoryEnum)
    {
        MessageTransportWayEnum preferredMessageTransportWay = message.TransportWay;
        // The type check also binds the typed receiver, whose MissionResourceId drives the
        // database lookup.
        if (message.Receiver is not MissionResourceMessageReceiverDto missionResourceReceiver)
            throw new ArgumentException($"Invalid message receiver type provided: {message.Receiver.GetType().Name}");

        (bool hasEmail, bool hasMonitoringId) = await GetMissionResource(missionResourceReceiver.MissionResourceId);

        MessageTransportWayEnum transportWay;
        // TetraSds is taken directly only when it was requested and at least one of the resource's
        // devices has a monitoring id.
        if (preferredMessageTransportWay == MessageTransportWayEnum.TetraSds && hasMonitoringId)
        {
            transportWay = MessageTransportWayEnum.TetraSds;
        }
        else
        {
            // The site setting is read only when Email was requested, so the other ways need no
            // settings lookup.
            bool shouldUseEmail = preferredMessageTransportWay == MessageTransportWayEnum.Email;
            if (shouldUseEmail)
                shouldUseEmail = await ShouldUseEmail(hasEmail);

            // Nested choice: Email when shouldUseEmail holds, else the requested way if it is in
            // the shared list, else Radio.
            transportWay = shouldUseEmail
                ? MessageTransportWayEnum.Email
                : availableTransportWays.Contains(preferredMessageTransportWay)
                    ? preferredMessageTransportWay
                    : MessageTransportWayEnum.Radio;
        }

        return MessageTransportWayResultConfiguration.Get(transportWay);
    }

    private async Task<bool> ShouldUseEmail(bool hasEmail)
    {
        bool sendViaEmail = await siteSettingsProvider.GetValueAsync(x => x.SendOrganogramResourceMessagesViaEmailSetting);

        // Email counts only when the site setting is on and the resource has an address; with the
        // setting off the address is ignored.
        return sendViaEmail ? hasEmail : false;
    }

    private async Task<(bool HasEmail, bool HasMonitoringId)> GetMissionResource(Guid missionResourceId)
    {
        // Projects just the email and a device check, so the query yields two values instead of
        // loading the resource with its devices; FirstOrDefaultAsync gives null when no resource
        // has the id.
        var missionResource = await missionResourceRepository
            .GetMany(x => x.Id == missionResourceId)
            .Select(x => new
            {
                x.Email,
                HasMonitoringId = x.Resource.ResourceDevices.Any(d => d.MonitoringId != null)
            })
            .FirstOrDefaultAsync();

        // An unknown id is an error here, not a fallback to Radio.
        if (missionResource == null)
            throw new InvalidOperationException($"No matching mission resource found. ID: {missionResourceId}");

        // An empty string counts as no email, the same as null.
        return (!string.IsNullOrEmpty(missionResource.Email), missionResource.HasMonitoringId);
    }
}
