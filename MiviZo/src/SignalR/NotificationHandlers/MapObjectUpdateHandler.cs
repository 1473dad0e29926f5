/*
 * Relays MediatR notifications about map objects, including markers, telemetry, stream information
 * and stream layer events, to clients of CentralWebHub through the topic hub context. Each Handle
 * overload picks a client event name and sends the notification object itself to SignalR groups
 * derived from a mission id, and for mission resources also from a department id. The mission
 * fan-out sends to the mission group plus every stored topic the store returns for that group's
 * name as a prefix, so subscribers of narrower topics under a mission also receive it.
 * Notifications whose optional mission id is null skip the mission route.
 */
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using Contracts.Maps;
using DomainServices.Notifications;
using DomainServices.Notifications.Markers;
using MediatR;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.NotificationHandlers;

public class MapObjectUpdateHandler :
    INotificationHandler<DamageMarkerDeleted>,
    INotificationHandler<VictimMarkerUpdated>,
    INotificationHandler<VictimMarkerDeleted>,
    INotificationHandler<TelemetryDataUpdated>,
    INotificationHandler<SSRPersonFoundMarkerUpdated>,
    INotificationHandler<SSRPersonFoundMarkerDeleted>,
    INotificationHandler<OrganogramAreaMarkerUpdated>,
    INotificationHandler<OrganogramAreaMarkerDeleted>,
    INotificationHandler<MissionResourceStreamInformationUpdated>,
    INotificationHandler<MissionMarkerUpdated>,
    INotificationHandler<MissionMarkerDeleted>,
    INotificationHandler<MessageMarkerUpdated>,
    INotificationHandler<MapStreamLayerEventContract>,
    INotificationHandler<MapMarkerUpdated>,
    INotificationHandler<MapMarkerDeleted>,
    INotificationHandler<DepartmentMarkerUpdated>,
    INotificationHandler<DepartmentMarkerDeleted>,
    INotificationHandler<DamageMarkerUpdated>,
    INotificationHandler<MessageMarkerDeleted>,
    INotificationHandler<MissionResourceMarkerDeleted>,
    INotificationHandler<MissionResourceMarkerUpdated>
{
    /// <summary>
    /// The field is the topic hub context; Clients.Clients below reaches its TopicHubClientProxy,
    /// and Clients.GetAllTopicsWithPrefix reads the subscription store.
    /// </summary>
    private readonly ITopicHubContext<CentralWebHub> Clients;

    /// <summary>
    /// Builds the mission topic name, for example "/central/map-object/missionId/&lt;id&gt;" for a
    /// given mission Guid, and throws ArgumentNullException when the id is null.
    /// </summary>
    private string GetMissionGroup(Guid? missionId)
    {
        if (missionId is null)
        {
            throw new ArgumentNullException(nameof(missionId), "Mission ID cannot be null");
        }

        return $"{group}/missionId/{missionId}";
    }
    /// <summary>
    /// Builds "/central/map-object/departmentStationId/&lt;id&gt;"; the Handle methods check
    /// HasValue before calling, so they never reach the null throw.
    /// </summary>
    private string GetDepartmentGroup(Guid? departmentId)
    {
        if (departmentId is null)
        {
            throw new ArgumentNullException(nameof(departmentId), "Department ID cannot be null");
        }

        return $"{group}/departmentStationId/{departmentId}";
    }
    /// <summary>
    /// Shared prefix for every group name built here; the mission and department helpers each
    /// append a segment to it.
    /// </summary>
    private const string group = "/central/map-object";


    public MapObjectUpdateHandler(ITopicHubContext<CentralWebHub> hubContext)
    {
        Clients = hubContext;
    }

    private async Task NotifyMissionAndMaps(Guid missionId, string updateType, INotification notification, CancellationToken? cancellationToken = null)
    {
        var missionGroup = GetMissionGroup(missionId);

        // For mission group M the targets are every topic the store returns for prefix M plus M
        // itself; for example, stored topics "M/map/1" and "M/map/2" give three groups. Appending
        // M means the mission group is reached even when the store returns no topics.
        var groups = Clients.GetAllTopicsWithPrefix(missionGroup).Append(missionGroup).ToArray();

        // A null token becomes CancellationToken.None; the Handle methods always pass their own
        // token.
        await Clients.Clients.Groups(groups).SendAsync(updateType, notification, cancellationToken ?? CancellationToken.None);
    }

    private async Task NotifyDepartment(Guid? departmentStation, string updateType, INotification notification, CancellationToken cancellationToken)
    {
        var departmentGroup = GetDepartmentGroup(departmentStation);
       
        await Clients.Clients.Group(departmentGroup).SendAsync(updateType, notification, cancellationToken);
    }

    /// <summary>
    /// A resource marker update can go to both the mission route and the department route; each
    /// send happens only when its id is present, and the two run one after the other.
    /// </summary>
    public async Task Handle(MissionResourceMarkerUpdated notification, CancellationToken cancellationToken)
    {
        if (notification.MissionId.HasValue)
        {
            await NotifyMissionAndMaps(notification.MissionId.Value, "resourceUpdated", notification, cancellationToken);
        }
        if (notification.ResourceDepartmentId.HasValue)
        {
            await NotifyDepartment(notification.ResourceDepartmentId, "resourceUpdated", notification, cancellationToken);
        }
    }

    /// <summary>
    /// The deletion reads DepartmentStationId where the update reads ResourceDepartmentId, but both
    /// land in the same departmentStationId group format.
    /// </summary>
    public async Task Handle(MissionResourceMarkerDeleted notification, CancellationToken cancellationToken)
    {
        if (notification.MissionId.HasValue)
        {
            await NotifyMissionAndMaps(notification.MissionId.Value, "resourceDeleted", notification, cancellationToken);
        }
        if (notification.DepartmentStationId.HasValue)
        {
            await NotifyDepartment(notification.DepartmentStationId, "resourceDeleted", notification, cancellationToken);
        }
    }



    public async Task Handle(MessageMarkerDeleted notification, CancellationToken cancellationToken)
    {
        if (notification.MissionId.HasValue)
        {
            await NotifyMissionAndMaps(notification.MissionId.Value, "messageDeleted", notification, cancellationToken);
        }
    }

    public async Task Handle(DamageMarkerUpdated notification, CancellationToken cancellationToken)
    {
        if (notification.MissionId.HasValue)
        {
            await NotifyMissionAndMaps(notification.MissionId.Value, "damageUpdated", notification, cancellationToken);
        }
    }

    /// <summary>
    /// These notification types carry a non-nullable MissionId, since it is passed straight to a
    /// Guid parameter, so there is no skip path.
    /// </summary>
    public async Task Handle(DepartmentMarkerDeleted notification, CancellationToken cancellationToken)
    {
        await NotifyMissionAndMaps(notification.MissionId, "departmentDeleted", notification, cancellationToken);
    }

    public async Task Handle(DepartmentMarkerUpdated notification, CancellationToken cancellationToken)
    {
        await NotifyMissionAndMaps(notification.MissionId, "departmentUpdated", notification, cancellationToken);
    }

    public async Task Handle(MapMarkerDeleted notification, CancellationToken cancellationToken)
    {
        if (notification.MissionId.HasValue)
        {
            await NotifyMissionAndMaps(notification.MissionId.Value, "mapMarkerDeleted", notification, cancellationToken);
        }
    }

    public async Task Handle(MapMarkerUpdated notification, CancellationToken cancellationToken)
    {
        if (notification.MissionId.HasValue)
        {
            await NotifyMissionAndMaps(notification.MissionId.Value, "mapMarkerUpdated", notification, cancellationToken);
        }
    }

    /// <summary>
    /// Stream layer events use a contract type from Contracts.Maps instead of a marker
    /// notification, but follow the same mission fan-out under the streamLayerEvent name.
    /// </summary>
    public async Task Handle(MapStreamLayerEventContract notification, CancellationToken cancellationToken)
    {
        await NotifyMissionAndMaps(notification.MissionId, "streamLayerEvent", notification, cancellationToken);
    }

    public async Task Handle(MessageMarkerUpdated notification, CancellationToken cancellationToken)
    {
        if (notification.MissionId.HasValue)
        {
            await NotifyMissionAndMaps(notification.MissionId.Value, "messageUpdated", notification, cancellationToken);
        }
    }

    /// <summary>
    /// The null check guards only the send; a null notification produces no message.
    /// </summary>
    public async Task Handle(MissionMarkerDeleted notification, CancellationToken cancellationToken)
    {
        if (notification is not null)
        {
            await NotifyMissionAndMaps(notification.MissionId, "missionDeleted", notification, cancellationToken);
        }
    }

    public async Task Handle(MissionMarkerUpdated notification, CancellationToken cancellationToken)
    {
        if (notification is not null)
        {
            await NotifyMissionAndMaps(notification.MissionId, "missionUpdated", notification, cancellationToken);
        }
    }

    public async Task Handle(MissionResourceStreamInformationUpdated notification, CancellationToken cancellationToken)
    {
        await NotifyMissionAndMaps(notification.MissionId, "resourceStreamInformationUpdated", notification, cancellationToken);
    }

    public async Task Handle(OrganogramAreaMarkerDeleted notification, CancellationToken cancellationToken)
    {
        if (notification.MissionId.HasValue)
        {
            await NotifyMissionAndMaps(notification.MissionId.Value, "organogramAreaDeleted", notification, cancellationToken);
        }
    }

    public async Task Handle(OrganogramAreaMarkerUpdated notification, CancellationToken cancellationToken)
    {
        if (notification.MissionId.HasValue)
        {
            await NotifyMissionAndMaps(notification.MissionId.Value, "organogramAreaUpdated", notification, cancellationToken);
        }
    }

    /// <summary>
    /// Client event names do not always match the type names; SSR person-found markers go out as
    /// ssrSearchPersonFoundDeleted and ssrSearchPersonFoundUpdated.
    /// </summary>
    public async Task Handle(SSRPersonFoundMarkerDeleted notification, CancellationToken cancellationToken)
    {
        await NotifyMissionAndMaps(notification.MissionId, "ssrSearchPersonFoundDeleted", notification, cancellationToken);
    }

    public async Task Handle(SSRPersonFoundMarkerUpdated notification, CancellationToken cancellationToken)
    {
        await NotifyMissionAndMaps(notification.MissionId, "ssrSearchPersonFoundUpdated", notification, cancellationToken);
    }

    public async Task Handle(DamageMarkerDeleted notification, CancellationToken cancellationToken)
    {
        if (notification.MissionId.HasValue)
        {
            await NotifyMissionAndMaps(notification.MissionId.Value, "damageDeleted", notification, cancellationToken);
        }
    }

    public async Task Handle(VictimMarkerUpdated notification, CancellationToken cancellationToken)
    {
        if (notification.MissionId.HasValue)
        {
            await NotifyMissionAndMaps(notification.MissionId.Value, "victimUpdated", notification, cancellationToken);
        }
    }

    public async Task Handle(VictimMarkerDeleted notification, CancellationToken cancellationToken)
    {
        if (notification.MissionId.HasValue)
        {
            await NotifyMissionAndMaps(notification.MissionId.Value, "victimDeleted", notification, cancellationToken);
        }
    }

    /// <summary>
    /// Telemetry goes only to the mission group and its prefixed topics, never to a department
    /// group.
    /// </summary>
    public async Task Handle(TelemetryDataUpdated notification, CancellationToken cancellationToken)
    {
        await NotifyMissionAndMaps(notification.MissionId, "telemetryDataUpdated", notification, cancellationToken);
    }
}
