/*
 * Delivers the change event carried by a queued request to the mission message notifier. Success
 * is reported only once that notification has completed.
 */
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Notifiers;

namespace DomainServices.Services.Messages.RequestHandling;

internal class MessageChangeNotifierRequestHandler : IJobItemHandler<MessageChangeNotifierRequestDto, MessageChangeNotifierResultDto>
{
    private readonly IMissionMessageChangeNotifier missionMessageChangeNotifier;
    public MessageChangeNotifierRequestHandler(IMissionMessageChangeNotifier missionMessageChangeNotifier)
    {
        this.missionMessageChangeNotifier = missionMessageChangeNotifier;
    }

    public async Task<MessageChangeNotifierResultDto> Handle(MessageChangeNotifierRequestDto request)
    {
        await missionMessageChangeNotifier.Notify(request.ChangeEvent);
        // This is reached only after Notify completes. A failure there propagates as an exception
        // instead of producing Success = false.
        return new MessageChangeNotifierResultDto { Success = true };
    }
}
