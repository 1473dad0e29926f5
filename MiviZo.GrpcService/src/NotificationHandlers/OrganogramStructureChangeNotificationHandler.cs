/*
 * Handles an organogram structure change for one mission. It loads every area of that mission as a
 * flat list, rebuilds that list as a tree of gRPC areas, and sends the whole tree in one request
 * to the organogram area stream service. Areas with no ParentId become top-level sections, and
 * GetOrganogramChildren recursively attaches each area's children beneath it. The request carries
 * the invoker from the scoped accessor, so it reflects the scope the handler was resolved in.
 */
using MiviZo.GrpcService.Interfaces;
using Common;
using DomainModel.Entitites;
using DomainServices;
using DomainServices.Dto.Mission.Organogram;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Notifications.Grpc;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;

namespace MiviZo.GrpcService.NotificationHandlers;

public class OrganogramStructureChangeNotificationHandler : INotificationHandler<OrganogramStructureChangeNotification>
{
    private readonly IGrpcOrganogramAreaService grpcOrganogramAreaService;
    private readonly IOrganogramStandardService organogramStandardService;
    private readonly IRepository<Mission> missionRepository;
    private readonly IGrpcInvokerAccessor invokerAccessor;

    public OrganogramStructureChangeNotificationHandler(
        IGrpcOrganogramAreaService grpcOrganogramAreaService,
        IOrganogramStandardService organogramStandardService,
        IRepository<Mission> missionRepository,
        IGrpcInvokerAccessor invokerAccessor)
    {
        this.grpcOrganogramAreaService = grpcOrganogramAreaService;
        this.organogramStandardService = organogramStandardService;
        this.missionRepository = missionRepository;
        this.invokerAccessor = invokerAccessor;
    }

    public async Task Handle(OrganogramStructureChangeNotification notification, CancellationToken cancellationToken)
    {
        List<GetOrganogramStandardItemDto> organograAreaAll = await organogramStandardService.GetAllForMission(notification.MissionId);
        // A null mission external id is sent as an empty string.
        GrpcOrganogramAreaStructureRequest grpcOrganogramAreaStructureRequest = new()
        {
            MissionId = GuidHelper.GuidToString(notification.MissionId),
            MissionExternalId = notification.MissionExternalId ?? string.Empty,
            Invoker = invokerAccessor.Invoker,
            IsInitialCreate = notification.IsInitialCreate,
        };
        // Roots are built first, and their children are attached in a second pass. An item whose
        // ParentId names no loaded area is never reached and is left out of the tree.
        foreach (GetOrganogramStandardItemDto organograAreaDto in organograAreaAll.Where(o => !o.ParentId.HasValue))
        {
            grpcOrganogramAreaStructureRequest.ChildSections.Add(CreateGrpcOrganogramArea(organograAreaDto));
        }
        foreach (GrpcOrganogramArea? grpcOrganogramArea in grpcOrganogramAreaStructureRequest.ChildSections)
        {
            // The parent id is read back from the string form in the message, so Guid.Parse must
            // accept what GuidHelper.GuidToString produced.
            grpcOrganogramArea.ChildSections.AddRange(GetOrganogramChildren(organograAreaAll, Guid.Parse(grpcOrganogramArea.Id)));
        }

        await grpcOrganogramAreaService.SendOrganogramAreaStructure(grpcOrganogramAreaStructureRequest);
    }

    /// <summary>
    /// Builds the subtree depth first. Each call scans the whole list for direct children, then
    /// recurses into each child. For example, with root A, child B and grandchild C: the call for A
    /// finds B, the call for B finds C, and the call for C finds nothing and returns an empty list.
    /// Each node costs one full scan of the list.
    /// </summary>
    private IEnumerable<GrpcOrganogramArea> GetOrganogramChildren(List<GetOrganogramStandardItemDto> organograAreaAll, Guid parentId)
    {
        List<GrpcOrganogramArea> organogramChildren = new();
        foreach (GetOrganogramStandardItemDto organograAreaDto in organograAreaAll.Where(o => o.ParentId == parentId))
        {
            organogramChildren.Add(this.CreateGrpcOrganogramArea(organograAreaDto));
        }

        foreach (GrpcOrganogramArea organogramChild in organogramChildren)
        {
            organogramChild.ChildSections.AddRange(this.GetOrganogramChildren(organograAreaAll, Guid.Parse(organogramChild.Id)));
        }

        return organogramChildren;
    }

    /// <summary>
    /// Maps one flat item to its gRPC form. Null text fields become empty strings, a null
    /// DateModified becomes the epoch Timestamp, and null coordinates become 0.0. IsDeleted is
    /// always false in structure messages.
    /// </summary>
    private GrpcOrganogramArea CreateGrpcOrganogramArea(GetOrganogramStandardItemDto organogramAreaDto)
    {
        // This repository lookup runs once for every area built, even though all areas normally
        // share one mission.
        string? missionExternalId = this.missionRepository.GetMissionExternalId(organogramAreaDto.MissionId);
        return new GrpcOrganogramArea()
        {
            Id = GuidHelper.GuidToString(organogramAreaDto.Id),
            ParentAreaId = GuidHelper.GuidToString(organogramAreaDto.ParentId),
            Type = (int)organogramAreaDto.Type,
            Name = organogramAreaDto.Name ?? string.Empty,
            Abbreviation = organogramAreaDto.Abbreviation ?? string.Empty,
            ActualGroupLeader = organogramAreaDto.ActualGroupLeader,
            ActualResourceLeader = organogramAreaDto.ActualResourceLeader,
            ActualStaff = organogramAreaDto.ActualStaff,
            DepartmentStationId = GuidHelper.GuidToString(organogramAreaDto.DepartmentStationId),
            Email = organogramAreaDto.Email ?? string.Empty,
            Fax = organogramAreaDto.Fax ?? string.Empty,
            Leader = organogramAreaDto.Leader ?? string.Empty,
            MapAddress = organogramAreaDto.MapAddress ?? string.Empty,
            MissionId = GuidHelper.GuidToString(organogramAreaDto.MissionId),
            PhoneNumber = organogramAreaDto.Phone ?? string.Empty,
            Mobile = organogramAreaDto.Mobile ?? string.Empty,
            RadioCall = organogramAreaDto.RadioCall ?? string.Empty,
            RadioChannel = organogramAreaDto.RadioChannel ?? string.Empty,
            SectorLeadingChannel = organogramAreaDto.SectorChannel ?? string.Empty,
            StagingLeadingChannel = organogramAreaDto.StagingChannel ?? string.Empty,
            SymbolId = GuidHelper.GuidToString(organogramAreaDto.SymbolId),
            SymbolLabel = organogramAreaDto.SymbolLabel ?? string.Empty,
            ExternalId = organogramAreaDto.ExternalId ?? string.Empty,
            Description = organogramAreaDto.Description ?? string.Empty,
            ModificationDate = Helpers.GrpcTypeHelper.ConvertDateTime(organogramAreaDto.DateModified),
            Coord = Helpers.GrpcTypeHelper.ConvertCoordinate(organogramAreaDto.MapLatitude, organogramAreaDto.MapLongitude),
            MissionExternalId = missionExternalId ?? string.Empty,
            IsHidden = organogramAreaDto.IsHiddenExternally,
            IsDeleted = false,
        };
    }
}
