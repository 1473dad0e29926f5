/*
 * For one mission, collects the distinct department ids of the active department roles and, for
 * each department, fetches its current message receivers and senders and pushes them to clients as
 * one change event. After every department is done, a single marker update notification covers the
 * whole list. It implements the job-item handler contract for these request and result types.
 */
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Security.Sessions;

namespace DomainServices.Services.Messages.RequestHandling;

internal class AvailableMessageReceiversAndSendersRequestHandler : IJobItemHandler<AvailableMessageReceiversAndSendersRequestDto, AvailableMessageReceiversAndSendersResultDto>
{
    private readonly IAvailableMessageReceiversAndSendersClientNotifier availableMessageReceiversAndSendersClientNotifier;
    private readonly IMessageService messageService;
    private readonly IUserSessionManager userSessionManager;
    private readonly IDepartmentMarkerSubservice departmentMarkerSubservice;

    public AvailableMessageReceiversAndSendersRequestHandler(IAvailableMessageReceiversAndSendersClientNotifier availableMessageReceiversAndSendersClientNotifier, IMessageService messageService, IUserSessionManager userSessionManager, IDepartmentMarkerSubservice departmentMarkerSubservice)
    {
        this.availableMessageReceiversAndSendersClientNotifier = availableMessageReceiversAndSendersClientNotifier;
        this.messageService = messageService;
        this.userSessionManager = userSessionManager;
        this.departmentMarkerSubservice = departmentMarkerSubservice;
    }

    public async Task<AvailableMessageReceiversAndSendersResultDto> Handle(AvailableMessageReceiversAndSendersRequestDto request)
    {
        // Distinct keeps one entry per department, so a department holding three active roles is
        // still queried and notified once. If no roles are active the list is empty, and the loop
        // is skipped.
        var departmentStationIds = (await userSessionManager.GetAnyDepartmentActiveRolesInMission(request.MissionId, false)).Select(x => x.DepartmentId).Distinct().ToList();

        foreach (var departmentStationId in departmentStationIds)
        {

            // Receivers and senders are fetched per department, so each event carries only that
            // department's view of the mission.
            var receivers = await messageService.GetReceivers(request.MissionId, departmentStationId);
            var senders = await messageService.GetSenders(request.MissionId, departmentStationId);

            // Departments are notified one at a time in list order, because each notification is
            // awaited before the next fetch.
            await availableMessageReceiversAndSendersClientNotifier.Notify(new Contracts.Messages.ReceiversAndSenders.ChangeEvents.AvailableMessageReceiversAndSendersChangeEvent(request.MissionId, departmentStationId, receivers, senders));
        }

        // This runs only after the loop. It still runs, with an empty list, when no department was
        // found.
        await departmentMarkerSubservice.SendMarkerUpdatedNotificationAsync(departmentStationIds, request.MissionId);

        // Success is set to true without any check. A failure in an earlier awaited call surfaces
        // as an exception rather than as a false result.
        return new AvailableMessageReceiversAndSendersResultDto { Success = true };
    }
}
