/*
 * Maps between the REST API's resource contracts and the domain's resources, for both reading and
 * writing. Reads go through GetResourcesForRestApi, which filters stored resources, loads each
 * one's type, radio channel, district, stream and devices with separate repository queries, and
 * flattens them into ResourceRestApiContract objects. Add and both Update overloads validate any
 * explicit symbol, resolve type, channel and district by name, pick a symbol when none was sent,
 * and look up a device by monitoring id. They then build an AddEditResourceContract through
 * GetAddEditContract and pass it to the resource service. The incoming contract is changed in
 * place (SymbolId, IgnoreShareOptions) before it is mapped.
 */
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.District;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Symbols;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services;

/// <summary>
/// Repositories serve the reads and the ID lookups. The domain services resolve names, check
/// symbols and persist the add and edit contracts.
/// </summary>
public class ResourceRestApiService : IResourceRestApiService
{
    private readonly IRepository<District> districtRepository;
    private readonly IRepository<ResourceStream> resourceStreamRepository;
    private readonly IRepository<RadioChannel> radioChannelRepository;
    private readonly IRepository<ResourceType> resourceTypeRepository;
    private readonly IRepository<Mission> missionRepository;
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IRepository<Resource> resourceRepository;
    private readonly IResourceService resourceService;
    private readonly IResourceStreamService resourceStreamService;
    private readonly IResourceTypeService resourceTypeService;
    private readonly IRadioChannelService radioChannelService;
    private readonly IDistrictService districtService;
    private readonly ISymbolService symbolService;
    private readonly IRepository<Symbol> symbolRepository;
	private readonly IRepository<ResourceDevice> resourceDeviceRepository;
    /// <summary>
    /// Consulted only while reading, to decide whether resources tied to a mission being taken over
    /// are left out.
    /// </summary>
    private readonly ILicenseManager licenseManager;
	private readonly IVideoStreamUrlRestApiService videoStreamUrlRestApiService;

	public ResourceRestApiService(IRepository<District> districtRepository, IRepository<ResourceStream> resourceStreamRepository,
        IRepository<RadioChannel> radioChannelRepository, IRepository<ResourceType> resourceTypeRepository, IRepository<Mission> missionRepository,
        IRepository<MissionResource> missionResourceRepository, IRepository<Resource> resourceRepository, IResourceService resourceService,
        IResourceStreamService resourceStreamService, IResourceTypeService resourceTypeService, IRadioChannelService radioChannelService,
        IDistrictService districtService, ISymbolService symbolService, IRepository<Symbol> symbolRepository, IRepository<ResourceDevice> resourceDeviceRepository,
        ILicenseManager licenseManager, IVideoStreamUrlRestApiService videoStreamUrlRestApiService)
    {
        this.districtRepository = districtRepository;
        this.resourceStreamRepository = resourceStreamRepository;
        this.radioChannelRepository = radioChannelRepository;
        this.resourceTypeRepository = resourceTypeRepository;
        this.missionRepository = missionRepository;
        this.missionResourceRepository = missionResourceRepository;
        this.resourceRepository = resourceRepository;
        this.resourceService = resourceService;
        this.resourceStreamService = resourceStreamService;
        this.resourceTypeService = resourceTypeService;
        this.radioChannelService = radioChannelService;
        this.districtService = districtService;
        this.symbolService = symbolService;
        this.symbolRepository = symbolRepository;
        this.resourceDeviceRepository = resourceDeviceRepository;
        this.licenseManager = licenseManager;
	    this.videoStreamUrlRestApiService = videoStreamUrlRestApiService;
    }

    /// <summary>
    /// The filter model only narrows by RadioCall. A null filter, or an empty RadioCall, returns
    /// every resource that passes the base filter.
    /// </summary>
    public async Task<List<ResourceRestApiContract>> Get(ResourceFilterModel filterModel)
    {
        return await GetResourcesForRestApi(filterModel: filterModel);
    }

    /// <summary>
    /// Returns null when no resource has this id, and also when the resource is hidden by the base
    /// filter or the mission takeover check.
    /// </summary>
    public async Task<ResourceRestApiContract> Get(Guid id)
    {
        return (await GetResourcesForRestApi(id)).FirstOrDefault();
    }

    public async Task<ResourceRestApiContract> GetByExternalId(string externalId)
    {
        return (await GetResourcesForRestApi(externalId: externalId)).FirstOrDefault();
    }

    /// <summary>
    /// Throws InvalidOperationException from ValidateResourceContract before anything is looked up
    /// or saved when an explicit SymbolId is unknown.
    /// </summary>
    public async Task<AddOperationResultContract> Add(ResourceRestApiContract contract)
    {
        await ValidateResourceContract(contract);

        // The cast keeps the numeric value of ServiceType, so the REST enum and
        // ResourceServicesEnum must keep matching values. The read path casts back the other way.
        ResourceTypeGridContract resourceType = await resourceTypeService.GetByTypeNameAndServiceType
            (contract.ResourceType, (ResourceServicesEnum)contract.ServiceType);
        // A name with no match gives null here. GetAddEditContract then leaves the matching id
        // (RadioChannelId, DistrictId) null rather than failing.
        GetRadioChannelContract radioChannel = await radioChannelService.GetByChannelName(contract.RadioChannel);
        DistrictContract district = await districtService.GetByName(contract.DistrictName);

        // Symbol choice for a new resource: an explicit SymbolId wins, then the resource type's
        // symbol, then the category default from SetDefaultSymbol. If none of these exists,
        // SymbolId stays null.
        if (!contract.SymbolId.HasValue)
        {
            if (resourceType == null || !resourceType.SymbolId.HasValue)
            {
                await SetDefaultSymbol(contract);
            }
            else
            {
                contract.SymbolId = resourceType.SymbolId;
            }
        }

        // Looks for a device already registered with the same MonitoringId. Its owning resource id
        // is used only when the contract carries no Devices list (see GetDevicesContract).
        var device =
            await resourceDeviceRepository.GetFirstOrDefaultAsync(x => x.MonitoringId == contract.MonitoringId);
        Guid? connectedDeviceResourceId = device?.ResourceId;
        var contractAddEdit= GetAddEditContract(contract, resourceType, radioChannel, district,connectedDeviceResourceId);
        var result = await resourceService.Add(contractAddEdit);
        return result;
    }

    /// <summary>
    /// Matches any stored resource with this ExternalId, including deleted ones that the read
    /// methods skip. A miss is reported as a failed result instead of an exception.
    /// </summary>
    public async Task<OperationResultContract> Update(ResourceRestApiContract contract)
    {
        var resource = await resourceRepository.GetFirstOrDefaultAsync(x => x.ExternalId == contract.ExternalId);

        if (resource == null)
        {
            return new OperationResultContract(false, $"Resource with ExternalId: {contract.ExternalId} does not exists in system");
        }

        return await Update(resource.Id, contract);
    }

    public async Task<OperationResultContract> Update(Guid id, ResourceRestApiContract contract)
    {
        // Only Update fills in a missing IgnoreShareOptions, with true. Add forwards whatever the
        // client sent, including null.
        contract.IgnoreShareOptions ??= true;
        await ValidateResourceContract(contract);

        ResourceTypeGridContract resourceTypeContract = await resourceTypeService.GetByTypeNameAndServiceType(contract.ResourceType, (ResourceServicesEnum)contract.ServiceType);
        GetRadioChannelContract radioChannel = await radioChannelService.GetByChannelName(contract.RadioChannel);
        DistrictContract district = await districtService.GetByName(contract.DistrictName);

        if (!contract.SymbolId.HasValue)
        {
            // For an edit, the resource's currently stored symbol comes before the type and
            // category fallbacks. For example, omitting SymbolId keeps the symbol the resource
            // already has. An id that matches no row yields null here and falls through to the
            // next fallback.
            contract.SymbolId = await resourceRepository.GetAll().Where(o => o.Id == id)
                .Select(o => o.SymbolId).SingleOrDefaultAsync();

            if (!contract.SymbolId.HasValue)
            {
                if (resourceTypeContract == null || !resourceTypeContract.SymbolId.HasValue)
                {
                    await SetDefaultSymbol(contract);
                }
                else
                {
                    contract.SymbolId = resourceTypeContract.SymbolId;
                }
            }
        }

		var device =
			await resourceDeviceRepository.GetFirstOrDefaultAsync(x => x.MonitoringId == contract.MonitoringId);
		Guid? connectedDeviceResourceId = device?.ResourceId;
		// Passing id sets AddEditResourceContract.Id, which Add leaves null.
		var contractAddEdit= GetAddEditContract(contract, resourceTypeContract, radioChannel, district,connectedDeviceResourceId, id);
		var result = await resourceService.Edit(contractAddEdit);
		return result;
    }
    
    /// <summary>
    /// Shared read path for all three Get methods. id and externalId are exact-match filters,
    /// skipped when null or empty, and filterModel adds an exact RadioCall match.
    /// </summary>
    private async
        Task<List<ResourceRestApiContract>> GetResourcesForRestApi(Guid? id = null, string? externalId = null,
            ResourceFilterModel? filterModel = null)
    {
        // Base filter: resources that are not deleted, not grouping resources and not
        // single-mission resources.
        var query = resourceRepository.GetMany(e => e.DeleteDate == null && !e.IsGroupingResource && !e.IsSingleMissionResource).AsQueryable();

        if (id.HasValue)
        {
            query = query.Where(m => m.Id == id);
        }

        if (!string.IsNullOrEmpty(externalId))
        {
            query = query.Where(m => m.ExternalId == externalId);
        }

        if (filterModel != null)
        {
            if (!string.IsNullOrEmpty(filterModel.RadioCall))
            {
                query = query.Where(m => m.RadioCall == filterModel.RadioCall);
            }
        }

		// The filtered resources are loaded first. Each one then needs several further queries
		// (license, mission, type, channel, district, stream, devices), so the query count grows
		// with the number of results.
		var resourcesList = await query.ToListAsync();

	    var resources = new List<ResourceRestApiContract>();

	    foreach (var resource in resourcesList)
	    {
			ResourceType? resourceType = null;
			RadioChannel? radioChannel = null;
			District? district = null;
			ResourceStream? resourceStream = null;
			List<ResourceDevice> resourceDevice = new List<ResourceDevice>();

			// With the Ignis license flag set, a resource is dropped from the result when the
			// mission of its first MissionResource link is being taken over. Other links of the
			// same resource are not checked.
			var license = await licenseManager.GetLicenseForUnknownUser();

		    if (license.Ignis)
		    {
			    var missionresource = await missionResourceRepository.GetFirstOrDefaultAsync(mr => mr.ResourceId == resource.Id);
			    if (missionresource != null)
			    {
				    var mission = await missionRepository.GetFirstOrDefaultAsync(m => m.Id == missionresource.MissionId);
				    if (mission.IsElsBeingTakenover)
				    {
					    continue;
				    }
			    }
		    }
			
			// Related entities are fetched only when the foreign key is set. Otherwise they stay
			// null and map to null or empty strings below.
			if (resource.ResourceTypeId.HasValue)
			{
				resourceType = await resourceTypeRepository.GetFirstOrDefaultAsync(rt => rt.Id == resource.ResourceTypeId);
			}

			if (resource.RadioChannelId.HasValue)
			{
				radioChannel = await radioChannelRepository.GetFirstOrDefaultAsync(rc => rc.Id == resource.RadioChannelId);
			}

			if (resource.DistrictId.HasValue)
			{
				district = await districtRepository.GetFirstOrDefaultAsync(rc => rc.Id == resource.DistrictId);
			}

			// Only the first stream row for the resource is used for StreamCredentials.
			resourceStream = await resourceStreamRepository.GetFirstOrDefaultAsync(rs => rs.ResourceId == resource.Id);

			// Devices come either through the single-mission link or through the regular resource
			// link, depending on IsSingleMissionResource.
			resourceDevice = resource.IsSingleMissionResource ?
				resourceDeviceRepository.GetMany(rd => rd.SingleMissionResourceId == resource.Id).ToList()
				: resourceDeviceRepository.GetMany(rd => rd.ResourceId == resource.Id).ToList();

		    // Nominal counts on the entity become Required counts on the contract. RadioChannel
		    // and DistrictName become empty strings when missing, while ResourceType becomes null.
		    // The top-level MonitoringId and OPTA repeat the first device, and Devices lists all
		    // of them.
		    ResourceRestApiContract? restApiResource = new ResourceRestApiContract
		    {
			    Id = resource.Id,
			    Name = resource.Name,
			    Abbreviation = resource.Abbreviation,
			    Station = resource.Station,
			    IsActive = resource.IsActive,
			    IsExternal = resource.IsExternal,
			    IsOwnResource = resource.IsOwnResource,
			    RadioCall = resource.RadioCall,
			    ResourceType = resourceType?.Type,
			    LicensePlate = resource.LicensePlate,
			    ExternalTimestamp = resource.ExternalTimestamp,
			    ExternalId = resource.ExternalId,
			    DateModified = resource.DateModified,
			    Information = resource.Information,
			    RequiredGroupLeaderCount = resource.NominalGroupLeaderCount,
			    RequiredStaffCount = resource.NominalStaffCount,
			    RequiredResourceLeaderCount = resource.NominalResourceLeaderCount,
			    RequiredScbaCount = resource.NominalScbaCount,
			    ServiceType = (RestApiResourceServicesEnum)resource.ServiceType,
			    Email = resource.Email,
			    Phone = resource.Phone,
			    Mobile = resource.Mobile,
			    RadioChannel = radioChannel?.Name ?? string.Empty,
			    SymbolId = resource.SymbolId,
			    IsTransportResource = resource.IsTransportResource,
			    DistrictName = district?.Name ?? string.Empty,
			    IsDoctorResource = resource.IsDoctorResource,
			    DepartmentStationId = resource.DepartmentId,
			    MultiMissionDepartmentId = resource.MultiMissionDepartmentId,
			    MonitoringId = resourceDevice.FirstOrDefault()?.MonitoringId ?? null,
			    OPTA = resourceDevice.FirstOrDefault()?.OPTA ?? null,
			    HomeStation = resource.HomeStation,
			    StreamCredentials = resourceStream == null
				    ? null
				    : new ResourceStreamCredentialsRestApiContract
				    {
						Login = resourceStream.Login,
						Password = !string.IsNullOrEmpty(resourceStream.EncryptedPassword)
				    ? Common.Encryption.RijndaelManagedEncryption.DecryptRijndael(resourceStream.EncryptedPassword, resourceStream.PasswordSalt)
				    : null,
				    },
			    TelemetryId = resource.TelemetryId,
			    Devices = resourceDevice.Select(rd => new ResourceDeviceRestApiContract
			    {
				    MonitoringId = rd.MonitoringId,
				    OPTA = rd.OPTA
			    }).ToList()
		    };
			// The stored password is decrypted with the stream's salt before it is returned. It
			// stays null when no encrypted password is stored. Login is returned whenever a stream
			// row exists.
			resources.Add(restApiResource);
		}
		return resources;
	}
    
    /// <summary>
    /// Only an explicitly supplied SymbolId is checked. A null SymbolId passes, and a symbol is
    /// chosen later by the callers.
    /// </summary>
    private async Task ValidateResourceContract(ResourceRestApiContract contract)
    {
        if (contract.SymbolId.HasValue && !await symbolService.DoesSymbolExist(contract.SymbolId.Value))
        {
            throw new InvalidOperationException($"Symbol with $SymbolId: ${contract.SymbolId} does not exists in system");
        }
    }
    
    /// <summary>
    /// Id is null for adds and the resource id for edits. Names from the REST contract are replaced
    /// by the ids of the resolved type, channel and district, and every contract built here is
    /// marked CreatedWithAPI.
    /// </summary>
    private static AddEditResourceContract GetAddEditContract(ResourceRestApiContract contract, ResourceTypeGridContract resourceType,
        GetRadioChannelContract radioChannel, DistrictContract district, Guid? connectedDeviceResourceId, Guid? id = null)
    {
	    // StreamInformation is built only when the client sent StreamCredentials. Its Urls list is
	    // null when StreamCredentials.StreamInformation is null.
	    var addEditContract = new AddEditResourceContract
	    {
		    Id = id,
		    Name = contract.Name,
		    Abbreviation = contract.Abbreviation,
		    DepartmentStationId = contract.DepartmentStationId,
		    MultiMissionDepartmentStationId = contract.MultiMissionDepartmentId,
		    Email = contract.Email,
		    Phone = contract.Phone,
		    Mobile = contract.Mobile,
		    ExternalId = contract.ExternalId,
		    Information = contract.Information,
		    IsActive = contract.IsActive,
		    IsExternal = contract.IsExternal,
		    IsOwnResource = contract.IsOwnResource,
		    LicensePlate = contract.LicensePlate,
		    RequiredGroupLeaderCount = contract.RequiredGroupLeaderCount,
		    RequiredResourceLeaderCount = contract.RequiredResourceLeaderCount,
		    RequiredStaffCount = contract.RequiredStaffCount,
		    RequiredScbaCount = contract.RequiredScbaCount,
		    ResourceTypeId = resourceType?.Id,
		    RadioCall = contract.RadioCall,
		    RadioChannelId = radioChannel?.Id,
		    ServiceType = (ResourceServicesEnum)contract.ServiceType,
		    Station = contract.Station,
		    HomeStation = contract.HomeStation,
		    DistrictId = district?.Id,
		    IsDoctorResource = contract.IsDoctorResource,
		    IsTransportResource = contract.IsTransportResource,
		    SymbolId = contract.SymbolId,
		    ExternalTimestamp = contract.ExternalTimestamp,
		    TelemetryId = contract.TelemetryId,
		    CreatedWithAPI = true,
		    IgnoreShareOptions = contract.IgnoreShareOptions,
		    StreamInformation = contract.StreamCredentials != null ? new ResourceStreamAddEditContract()
			{
				Login = contract.StreamCredentials?.Login,
			    Password = contract.StreamCredentials?.Password,
				Urls = contract.StreamCredentials?.StreamInformation?.Select(x => new ResourceStreamUrlAddEditContract()
				{
					Id = x.Id,
					Url = x.Url,
					Type = x.Type,
					ExternalId = x.ExternalId
				}).ToList(),
		    } : null,
		    Devices = GetDevicesContract(contract, connectedDeviceResourceId)
	    };
	    return addEditContract;
    }

	/// <summary>
	/// A non-null Devices list takes priority and is copied without ResourceId. An empty list gives
	/// no devices at all. Only when Devices is null does the top-level MonitoringId and OPTA become
	/// a single device, carrying the resource id of any device already registered with that
	/// MonitoringId.
	/// </summary>
	private static List<ResourceDeviceContract> GetDevicesContract(ResourceRestApiContract contract, Guid? connectedDeviceResourceId)
	{
		var resultDevices = new List<ResourceDeviceContract>();
		if (contract.Devices != null)
		{
			foreach (var device in contract.Devices)
			{
				resultDevices.Add(new ResourceDeviceContract()
				{
					MonitoringId = device.MonitoringId,
					OPTA = device.OPTA
				});
			}
		}
		else
		{
			resultDevices.Add(new ResourceDeviceContract()
			{
				MonitoringId = contract.MonitoringId,
				OPTA = contract.OPTA,
				ResourceId = connectedDeviceResourceId
			});
		}
		return resultDevices;
	}
	
	/// <summary>
	/// Checks every stored resource, including deleted ones, so an ExternalId still held by a
	/// deleted resource counts as taken. Returns true only when no row matches.
	/// </summary>
	public async Task<bool> IsExternalIdUnique(string externalId)
    {
        return !await resourceRepository.AnyAsync(o => o.ExternalId == externalId);
    }

    /// <summary>
    /// Maps the service type to a symbol category and takes the first base symbol in that category.
    /// When none exists the query yields the default Guid, and SymbolId is left as it was.
    /// </summary>
    private async Task SetDefaultSymbol(ResourceRestApiContract contract)
    {
        var symbolCategoryEnum = SymbolCategoryMapHelper.GetSymbolCategory((ResourceServicesEnum)contract.ServiceType);
        var defaultSymbol = await symbolRepository.GetAll().Where(e =>
                e.SymbolCategoryEnum == symbolCategoryEnum && e.IsResourceBaseSymbol)
            .Select(o => o.Id).FirstOrDefaultAsync();
        if (defaultSymbol != Guid.Empty)
        {
            contract.SymbolId = defaultSymbol;
        }
    }
}
