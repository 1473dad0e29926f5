/*
 * Supplies the lookup lists used when editing resources, and checks whether a telemetry id is
 * already taken. Each method reads one repository, or hands off to an injected service, and
 * projects the rows into contracts, mostly sorted by name. Only the department station list
 * depends on the caller's permissions: the administrative entity service decides whether to filter
 * it and which departments are allowed. The methods share no state beyond the injected
 * dependencies, so they can be called in any order.
 */
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.TelemetryIdUniqueness;
using DomainServices.Contracts.Administration.VideoStreamUrls;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.CommunicationDevices;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.Resources;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Administration.Resources;

public class ResourceAuxiliaryDataService : IResourceAuxiliaryDataService
{
    private readonly IRepository<Symbol> symbolRepository;
    private readonly IRepository<LandmarkObject> landmarkObjectRepository;
    private readonly IRepository<DepartmentStation> departmentStationRepository;
    private readonly IRepository<RadioChannel> radioChannelRepository;
    private readonly IRepository<DomainModel.Entitites.ResourceType> resourceTypeRepository;
    private readonly ICommunicationDeviceService communicationDeviceService;
    private readonly IRepository<District> districtRepository;
    private readonly IRepository<Resource> resourceRepository;
    private readonly IRepository<VideoStreamUrl> videoStreamUrlRepository;
    private readonly IAdministrativeEntityService administrativeEntityService;
    
    public ResourceAuxiliaryDataService(
        IAdministrativeEntityService administrativeEntityService,
        IRepository<Symbol> symbolRepository,
        IRepository<LandmarkObject> landmarkObjectRepository,
        IRepository<DepartmentStation> departmentStationRepository,
        IRepository<RadioChannel> radioChannelRepository,
        IRepository<DomainModel.Entitites.ResourceType> resourceTypeRepository,
        ICommunicationDeviceService communicationDeviceService,
        IRepository<District> districtRepository,
        IRepository<Resource> resourceRepository,
        IRepository<VideoStreamUrl> videoStreamUrlRepository)
    {
        this.symbolRepository = symbolRepository;
        this.landmarkObjectRepository = landmarkObjectRepository;
        this.departmentStationRepository = departmentStationRepository;
        this.radioChannelRepository = radioChannelRepository;
        this.resourceTypeRepository = resourceTypeRepository;
        this.communicationDeviceService = communicationDeviceService;
        this.districtRepository = districtRepository;
        this.resourceRepository = resourceRepository;
        this.videoStreamUrlRepository = videoStreamUrlRepository;
        this.administrativeEntityService = administrativeEntityService;
    }

    /// <summary>
    /// Returns every symbol with no filter or sort applied.
    /// </summary>
    public async Task<List<SymbolContract>> GetSymbols()
    {
        return await symbolRepository.GetAll()
            .Select(symbol => new SymbolContract(symbol))
            .ToListAsync();
    }

    public async Task<List<ResourceTypeContract>> GetResourcesTypes()
    {
        // Leaves out soft-deleted types (DeleteDate set) and types whose service type is Other,
        // then sorts by Description rather than by name.
        return await resourceTypeRepository.GetAll()
            .Where(d => d.DeleteDate == null && d.ServiceType != ResourceServicesEnum.Other)
            .OrderBy(d => d.Description)
            .Select(u => new ResourceTypeContract(u))
            .ToListAsync();
    }

    public async Task<List<DepartmentStation>> GetDepartmentStations(Guid? entityDepartmentId = null)
    {
        var query = departmentStationRepository.GetAll();

        // Without filtering every station is returned and entityDepartmentId has no effect.
        if (await administrativeEntityService.CheckIsFilteringNeeded())
        {
            var allowedDepartmentIds = await administrativeEntityService.GetAllowedDepartmentIdsAsync();
            var filterIds = allowedDepartmentIds;
            // The OR keeps the department passed as entityDepartmentId in the list even when it is
            // outside the allowed set; when it is null the second test matches nothing, so only
            // allowed ids remain.
            query = query
                .Where(d => filterIds.Contains(d.Id) || d.Id == entityDepartmentId);
        }

        return await query.OrderBy(x => x.Name).ToListAsync();
    }


    public async Task<List<AbbreviatedNamedItemContract>> GetStations()
    {
        // Only landmark objects whose type has the Station system type count as stations.
        List<AbbreviatedNamedItemContract> stations = await landmarkObjectRepository.GetAll()
            .Where(b => b.LandmarkObjectType.SystemType == SystemLandmarkObjectTypeEnum.Station)
            .OrderBy(b => b.Name)
            .Select(x => new AbbreviatedNamedItemContract(x))
            .ToListAsync();

        return stations;
    }

    public async Task<List<VideoStreamUrlContract>> GetVideoStreamUrls()
    {
        // The rows are loaded first and then mapped in memory, because FillFromEntity runs on each
        // loaded entity rather than inside the query.
        List<VideoStreamUrl?> streams = await videoStreamUrlRepository.GetAll().ToListAsync();
        return streams.Select(s =>
                               {
                                   var contract = new VideoStreamUrlContract();
                                   contract.FillFromEntity(s!);
                                   return contract;
                               }).ToList();
    }

    public async Task<List<CommunicationDeviceContract>> GetCommunicationDevices()
    {
        // Delegates to the communication device service with no extra filtering or ordering.
        return await communicationDeviceService.GetAll();
    }

    public async Task<List<BaseEntityContract>> GetDistricts()
    {
        // Only Id and Name are projected, ordered by Name.
        return await districtRepository.GetAll()
            .OrderBy(x => x.Name)
            .Select(x => new BaseEntityContract
            {
                Id = x.Id,
                Name = x.Name
            }).ToListAsync();
    }

    /// <summary>
    /// Null or empty ids are never reported as used. Otherwise the first non-deleted resource with
    /// the same telemetry id, other than excludeResourceId, is treated as the conflict. For
    /// example, if resource A holds "T1", editing A with excludeResourceId = A.Id returns false,
    /// while a new resource (excludeResourceId null) gets true along with A's name and service
    /// type.
    /// </summary>
    public async Task<IsTelemetryIdAlreadyUsedResultContract> IsTelemetryIdAlreadyUsed(string telemetryId, Guid? excludeResourceId)
    {
        // Validate input
        if (string.IsNullOrEmpty(telemetryId))
        {
            return new IsTelemetryIdAlreadyUsedResultContract(false);
        }

        // Get resource
        var existingResource = await resourceRepository
            .GetMany(f =>
                f.TelemetryId == telemetryId &&
                f.DeleteDate == null &&
                f.Id != excludeResourceId)
            .Select(x => new
            {
                x.Name,
                x.ServiceType
            })
            .FirstOrDefaultAsync();

        // No other live resource uses the id, so it is free.
        if (existingResource == null)
        {
            return new IsTelemetryIdAlreadyUsedResultContract(false);
        }

        return new IsTelemetryIdAlreadyUsedResultContract(true, new ResourceBasicContract(existingResource.Name, existingResource.ServiceType));
    }
}
