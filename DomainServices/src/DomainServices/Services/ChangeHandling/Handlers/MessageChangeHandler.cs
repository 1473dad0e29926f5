/*
 * On a Message row change, records a message-existence request for the message's mission and site,
 * then sends a mission message change notification. In some cases it also refreshes the mission's
 * news ticker. Id and SiteId are required, while MissionId and RelatedMissionId may be null.
 * Exceptions are logged by the method's own catch.
 */
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Missions;
using DomainModel.Entitites.Messages;
using DomainModel.ChangeEvents;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.Messages.RequestHandling;
using EntityChangeContext = DomainServices.Interfaces.ChangeHandling.EntityChangeContext;

namespace DomainServices.Services.ChangeHandling.Handlers;

/// <summary>
/// Обработчик изменений Message - отправляет уведомления через IMissionMessageChangeNotifier и INewsMessageClientNotifier
/// </summary>
public class MessageChangeHandler : BaseEntityChangeHandler<Message>
{
    public MessageChangeHandler(ILogger<MessageChangeHandler> logger)
        : base(logger)
    {
    }

    public override async Task HandleChangeAsync(EntityChangeContext context, IServiceProvider serviceProvider)
    {
        try
        {
            // GetRequiredService throws when a service is missing, unlike the GetService checks in
            // the other handlers. The method's catch then logs it, and no notification is sent.
            var messageNotifier = serviceProvider.GetRequiredService<IMissionMessageChangeNotifier>();
            var messageExistenceRequestContainer = serviceProvider.GetRequiredService<IMessageExistenceRequestContainer>();

            var messageId = context.GetGuid("Id");
            var missionId = context.GetGuid("MissionId");
            var relatedMissionId = context.GetGuid("RelatedMissionId");
            var siteId = context.GetGuid("SiteId");

            if (messageId == null)
            {
                Logger.LogWarning("Could not extract Message ID from change event");
                return;
            }

            if (siteId == null)
            {
                Logger.LogWarning("Could not extract Site ID from change event");
                return;
            }

            // The event carries one message entry, with the change type fixed to MessageList and
            // the last flag false. The operation type is set both on the entry and on the event.
            var changeEvent = new MissionMessageChangeEvent
            {
                Messages = new List<IMissionMessageChangeInfoEvent>
                {
                    new MissionMessageChangeInfoEvent(
                        messageId.Value,
                        missionId,
                        relatedMissionId,
                        siteId.Value,
                        context.OperationType,
                        global::Common.Enums.EntityEnums.MessageChangeTypeEnum.MessageList,
                        false)
                },
                ActionType = context.OperationType
            };

            // The request is built from the mission and site, with the third argument left at its
            // default. It is added to the container under its own key before the notification is
            // sent.
            var request = new MessageExistenceRequestDto(missionId, siteId.Value, default);
            messageExistenceRequestContainer.TryAdd(request.GetKeyId(), request);

            await messageNotifier.Notify(changeEvent);

            Logger.LogDebug("Mission message change notification sent for ID: {MessageId}, Operation: {Operation}",
                messageId, context.OperationType);

            var isNewsMessage = context.GetValue<bool>("IsNewsMessage");
            
            // The ticker refresh needs a mission id, plus either the IsNewsMessage flag or an Add
            // operation. For example, an Update to a non-news message in a mission sends nothing
            // here, but any Add in a mission does. A missing news notifier skips this step without
            // a warning.
            if (missionId.HasValue && (isNewsMessage || context.OperationType == global::Common.Enums.EntityEnums.ActionTypeEnum.Add))
            {
                var newsNotifier = serviceProvider.GetService<INewsMessageClientNotifier>();
                
                if (newsNotifier != null)
                {
                    await newsNotifier.SendTickerMessagesChanged(missionId.Value);
                    Logger.LogDebug("News ticker change notification sent for MissionId: {MissionId}", missionId);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error handling mission message change for operation: {Operation}", context.OperationType);
        }
    }
}
