/*
 * Reads and writes resource map positions for the REST layer. Reads build position contracts from
 * resources and their devices. Writes hand a latitude and longitude to the GPS position
 * subservice. Each write endpoint resolves its key (resource id, external id, telemetry id or
 * monitoring id) and, unless that lookup fails, calls UpdatePosition. GetOperationResultContract
 * then turns UpdatePosition's result enum into a success flag and message. Telemetry endpoints tag
 * updates with the Telemetry source and first check with ValidateTelemetryId that exactly one
 * resource carries the telemetry id; the other writes use Manual.
 */
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Common;
using Microsoft.EntityFrameworkCore;
using MiviZo.RestApi.FilterModels;
using DomainModel.Enums;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel;
using System.Linq;
using DomainModel.Entitites;
using Interfaces.Resources;
using System;
using System.Collections.Generic;
using Common.Enums.EntityEnums;
using System.Threading.Tasks;

namespace MiviZo.RestApi.Services;

public class ResourceDevicePositionRestApiService : IResourceDevicePositionRestApiService
{
	/// <summary>
	/// These four dependencies are assigned only in the constructor. dataContextProvider is used
	/// only by Get, to open a shared data context scope.
	/// </summary>
	private IRepository<ResourceDevice> resourceDeviceRepository;
	private IResourceGPSPositionSubservice resourceGpsPositionSubservice;
	private IRepository<Resource> resourceRepository;
	private IDataContextProvider<DataEntitiesContext> dataContextProvider;

	public ResourceDevicePositionRestApiService(IRepository<ResourceDevice> resourceDeviceRepository, IResourceGPSPositionSubservice resourceGpsPositionSubservice, IRepository<Resource> resourceRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider)
	{
		this.resourceDeviceRepository = resourceDeviceRepository;
		this.resourceGpsPositionSubservice = resourceGpsPositionSubservice;
		this.resourceRepository = resourceRepository;
		this.dataContextProvider = dataContextProvider;
	}
	/// <summary>
	/// Adding and updating by monitoring id are the same operation here, so this also overwrites
	/// contract.MonitoringId with the route value.
	/// </summary>
	public Task<OperationResultContract> AddByMonitoringId(ResourceDevicePositionRestApiContract contract, string monitoringId)
	{
		return UpdateByMonitoringId(contract, monitoringId);
	}

	/// <summary>
	/// Same steps as UpdateByResourceId. Any monitoring id in the body is passed along with the
	/// route resource id, and the result message for ResourceAndMonitoringMissmatch names both.
	/// </summary>
	public async Task<OperationResultContract> AddByResourceId(ResourceDevicePositionRestApiContract contract, Guid resourceId)
	{
		var res = await UpdatePosition(contract, resourceId);

		return GetOperationResultContract(res, resourceId, contract.MonitoringId);
	}

	public async Task<OperationResultContract> AddByResourceExternalId(ResourceDevicePositionRestApiContract contract, string resourceExternalId)
	{
		// FirstOrDefaultAsync yields Guid.Empty when nothing matches. If several resources share
		// the external id, the first row returned is used, with no ordering applied.
		var resourceId = await resourceRepository.GetAll().Where(o => o.ExternalId == resourceExternalId).Select(o => o.Id).FirstOrDefaultAsync();

		// An unknown external id fails here, before the position subservice is called.
		if (resourceId == Guid.Empty)
		{
			return new OperationResultContract(false, "Resource with resourceExternalId: " + resourceExternalId + " does not exists in system");
		}

		var res = await UpdatePosition(contract, resourceId);

		return GetOperationResultContract(res, resourceId, contract.MonitoringId);
	}

	public async Task<OperationResultContract> UpdateByMonitoringId(ResourceDevicePositionRestApiContract contract, string monitoringId)
	{
		// The route value replaces any monitoring id in the body, so it is the one parsed in
		// UpdatePosition and quoted in the result message.
		contract.MonitoringId=monitoringId;
		var res = await UpdatePosition(contract);

		// No resource id is passed, so the monitoring id is the only key given to the subservice.
		// A ResourceIdNotExists message would show an empty id, because a null Guid? concatenates
		// as an empty string.
		return GetOperationResultContract(res, null, contract.MonitoringId);
	}

	public async Task<OperationResultContract> UpdateByResourceId(ResourceDevicePositionRestApiContract contract, Guid resourceId)
	{
		var res = await UpdatePosition(contract, resourceId);
		return GetOperationResultContract(res, resourceId, contract.MonitoringId);
	}

	/// <summary>
	/// Only Saved gives success. Failed and ResourceDevicePositionNotFound fail without a message,
	/// and the other listed cases fail with a message built from the ids passed in.
	/// </summary>
	private OperationResultContract GetOperationResultContract(ResourceUpdateResultEnum res, Guid? resourceId, string monitoringId)
	{
		var resContract = new OperationResultContract();
		switch (res)
		{
			case ResourceUpdateResultEnum.Failed:
				resContract.Success = false;
				break;
			case ResourceUpdateResultEnum.Saved:
				resContract.Success = true;
				break;
			case ResourceUpdateResultEnum.PositionUncertainty:
				resContract.Success = false;
				resContract.Message = "PositionUncertainty";
				break;
			case ResourceUpdateResultEnum.ResourceDevicePositionNotFound:
				resContract.Success = false;
				break;
			case ResourceUpdateResultEnum.NoResourceWithMonitoringId:
				resContract.Success = false;
				resContract.Message = "Resource with monitoringId: " + monitoringId + " does not exists in system";
				break;
			case ResourceUpdateResultEnum.ResourceIdNotExists:
				resContract.Success = false;
				resContract.Message = "Resource with resourceId: " + resourceId + " does not exists in system";
				break;
			case ResourceUpdateResultEnum.SaveToDatabaseNotAllowed:
				resContract.Success = false;
				resContract.Message = "Save To Data base Not Allowed";
				break;
			case ResourceUpdateResultEnum.ResourceAndMonitoringMissmatch:
				resContract.Success = false;
				resContract.Message = "Resource with MonitoringId: " + monitoringId + " is different than resource with ResourceId: " + resourceId;
				break;
			// Unlisted values return the contract exactly as its constructor left it.
			default:		
				break;
		}
		return resContract;
	}


	public async Task<OperationResultContract> UpdateByResourceExternalId(ResourceDevicePositionRestApiContract contract, string resourceExternalId)
	{
		// Same lookup and early failure as AddByResourceExternalId.
		var resourceId = await resourceRepository.GetAll().Where(o => o.ExternalId == resourceExternalId).Select(o => o.Id).FirstOrDefaultAsync();

		if (resourceId == Guid.Empty)
		{
			return new OperationResultContract(false, "Resource with resourceExternalId: " + resourceExternalId + " does not exists in system");
		}

		var res = await UpdatePosition(contract, resourceId);
		return GetOperationResultContract(res, resourceId, contract.MonitoringId);
		
	}



	/// <summary>
	/// Validates the coordinates and monitoring id, then leaves the update to ChangeGPSPosition and
	/// returns its result unchanged. The source defaults to Manual; telemetry callers pass
	/// Telemetry.
	/// </summary>
	private async Task<ResourceUpdateResultEnum> UpdatePosition(ResourceDevicePositionRestApiContract contract, Guid? resourceId = null, ResourceDataSourceEnum mapPositionSource = ResourceDataSourceEnum.Manual)
	{
		// Both coordinates are required. If either is missing, the result is PositionUncertainty
		// and the subservice is not called.
		if (contract.MapLatitude == null || contract.MapLongitude == null)
		{
			return ResourceUpdateResultEnum.PositionUncertainty;
		}
		var monitoringId = 0;
		// A non-numeric monitoring id is reported as not existing rather than as a format error;
		// for example "12a" gives NoResourceWithMonitoringId.
		if (!string.IsNullOrEmpty(contract.MonitoringId))
		{
			if (!int.TryParse(contract.MonitoringId, out monitoringId))
				return ResourceUpdateResultEnum.NoResourceWithMonitoringId;
		}

		// The contract's decimal coordinates are converted to double for the subservice.
		var res = await resourceGpsPositionSubservice.ChangeGPSPosition(new global::Contracts.Mission.Resources.ChangeGPSPositionContract
		{
			// Zero means no monitoring id, so "42" is sent as 42, while "0", null or "" are all
			// sent as null.
			MonitoringId = monitoringId == 0 ? (int?)null : monitoringId,
			Latitude = (double)contract.MapLatitude.Value,
			Longitude = (double)contract.MapLongitude.Value,
			ResourceId = resourceId,
		}, mapPositionSource, false);

		return res;

	}

	public async Task<ResourceDevicePositionRestApiContract> GetByMonitoringId(string monitoringId)
	{
		// The first device with this monitoring id is used, with no ordering applied. Its Resource
		// is loaded eagerly for mapping.
		var resourceDevice = await resourceDeviceRepository.GetMany(r => r.MonitoringId == monitoringId)
			.Include(r => r.Resource).FirstOrDefaultAsync();

		// Unlike GetByResourceId, an unknown monitoring id returns null rather than an empty
		// contract.
		if (resourceDevice == null) return null;

		return MapToRestApiContract(resourceDevice.Resource, resourceDevice.MonitoringId);
	}

	public async Task<List<ResourceDevicePositionRestApiContract>> Get(ResourceDevicePositionFilterModel filter)
	{
		// The whole query runs inside one shared data context scope, which is disposed after the
		// list is materialised.
		using (dataContextProvider.CreateSharedDataContextScope())
		{
			return await resourceDeviceRepository.GetAll()
				.Include(r => r.Resource)
				.Select(r => MapToRestApiContract(r.Resource, r.MonitoringId)).ToListAsync();
		}
	}

	public async Task<ResourceDevicePositionRestApiContract> GetByResourceId(Guid resourceId)
	{
		var resourceDevice = await resourceDeviceRepository.GetMany(r => r.ResourceId == resourceId).Include(r => r.Resource).FirstOrDefaultAsync();

		if (resourceDevice != null)
		{
			// A device without a monitoring id is reported with an empty string rather than null.
			return MapToRestApiContract(resourceDevice.Resource, resourceDevice.MonitoringId ?? string.Empty);
		}
		// When the resource has no device, the resource itself is loaded and reported with an
		// empty monitoring id. If this lookup yields null, MapToRestApiContract returns an empty
		// contract.
		var resource = await resourceRepository.GetSingleByIdAsync(resourceId);
		return MapToRestApiContract(resource, string.Empty);
	}

	public async Task<ResourceDevicePositionRestApiContract> GetByResourceExternalId(string resourceExternalId)
	{
		var idsQuery = resourceRepository.GetAll()
			.Where(o => o.ExternalId == resourceExternalId)
			.Select(o => o.Id);

		// With no match this is Guid.Empty, which GetByResourceId then looks up like any other id.
		var resourceId = await idsQuery.FirstOrDefaultAsync();
		return await GetByResourceId(resourceId);
	}
	private static ResourceDevicePositionRestApiContract MapToRestApiContract(Resource positionEntity, string monitoringId)
	{
		// A missing resource gives an empty contract, not null.
		if (positionEntity == null) return new ResourceDevicePositionRestApiContract();

		// ExternalTimestamp falls back to the creation date. For example, a resource with no
		// MapPositionDate reports DateCreated.
		return new ResourceDevicePositionRestApiContract()
		{
			ExternalTimestamp = positionEntity?.MapPositionDate ?? positionEntity.DateCreated,
			ResourceId = positionEntity.Id,
			MapAddress = positionEntity.MapAddress,
			MapLatitude = (decimal?)positionEntity.MapLatitude,
			MapLongitude = (decimal?)positionEntity.MapLongitude,
			MonitoringId = monitoringId
		};
	}


	public async  Task<ResourceDevicePositionRestApiContract> GetByResourceTelemetryId(string telemetryId)
	{
		// This read does not check that the telemetry id is unique. With duplicates, the first row
		// returned is used.
		var idsQuery = resourceRepository.GetAll()
			.Where(o => o.TelemetryId == telemetryId)
			.Select(o => o.Id);

		var resourceId = await idsQuery.FirstOrDefaultAsync();
		return await GetByResourceId(resourceId);
	}

	public async Task<OperationResultContract> AddByResourceTelemetryId(ResourceDevicePositionRestApiContract contract, string telemetryId)
	{
		// The telemetry id must belong to exactly one resource. Zero or several matches fail with
		// the validation message.
		var validationException = await ValidateTelemetryId(telemetryId);
		if (validationException != null)
		{
			return new OperationResultContract(false, validationException.Message);
		}

		// After validation exactly one resource has this telemetry id, so SingleOrDefaultAsync
		// returns its id.
		var resourceId = await resourceRepository.GetAll()
			.Where(o => o.TelemetryId == telemetryId)
			.Select(o => o.Id).SingleOrDefaultAsync();

		var res = await UpdatePosition(contract, resourceId, ResourceDataSourceEnum.Telemetry);

		return GetOperationResultContract(res, resourceId, contract.MonitoringId);
	}

	public async Task<OperationResultContract> UpdateByResourceTelemetryId(ResourceDevicePositionRestApiContract contract, string telemetryId)
	{
		var validationException = await ValidateTelemetryId(telemetryId);
		if (validationException != null)
		{
			return new OperationResultContract(false, validationException.Message);
		}

		var resourceId = await resourceRepository.GetAll()
			.Where(o => o.TelemetryId == telemetryId)
			.Select(o => o.Id).SingleOrDefaultAsync();

		var res = await UpdatePosition(contract, resourceId, ResourceDataSourceEnum.Telemetry);

		return GetOperationResultContract(res, resourceId, contract.MonitoringId);
	}

	public async Task<OperationResultContract> AddOrUpdateResourceByTelemetryId(ResourceDevicePositionRestApiContract contract, string telemetryId)
	{
		var validationException = await ValidateTelemetryId(telemetryId);
		// This matches on ExternalId, not TelemetryId. It finds a resource that the telemetry id
		// may be attached to.
		var resource = await resourceRepository.GetAll().Where(o => o.ExternalId == telemetryId).SingleOrDefaultAsync();

		// InvalidOperationException means no resource has this telemetry id. If none has it as
		// ExternalId either, a new resource is created. If one does, the telemetry id is attached
		// to it. Duplicates fail, and a unique match is loaded.
		if (validationException is InvalidOperationException && resource == null)
		{
			resource = new Resource() 
			{ 
				Name = telemetryId,
				IsActive = true,
				IsExternal = true,
				TelemetryId = telemetryId, 
				ExternalId = telemetryId,
				ExternalTimestamp = contract.ExternalTimestamp,
				ServiceType = ResourceServicesEnum.Other
			};
			// The id returned by AddAsync is stored so that resource.Id is available to
			// UpdatePosition below.
			resource.Id = await resourceRepository.AddAsync(resource);
		}
		else if (validationException is InvalidOperationException && resource != null)
		{
			// Attaches the telemetry id to the resource found by external id, so later telemetry
			// lookups find it.
			resource .TelemetryId = telemetryId;
			await resourceRepository.UpdateAsync(resource);
		}
		else if (validationException != null)
		{
			return new OperationResultContract(false, validationException.Message);
		}
		else
		{
			// Validation passed, so exactly one resource matches and SingleAsync cannot fail on
			// count.
			resource = await resourceRepository.GetAll().Where(o => o.TelemetryId == telemetryId).SingleAsync();
		}

		var res = await UpdatePosition(contract, resource.Id, ResourceDataSourceEnum.Telemetry);

		return GetOperationResultContract(res, resource.Id, contract.MonitoringId);
	}

	/// <summary>
	/// Returns the error instead of throwing it. Null means exactly one resource has the telemetry
	/// id. InvalidConstraintException means several do, and InvalidOperationException means none
	/// does; AddOrUpdateResourceByTelemetryId tells these apart by type.
	/// </summary>
	private async Task<Exception> ValidateTelemetryId(string telemetryId)
	{
		var resourceWithTelemetryCount = await resourceRepository.GetAll().Where(o => o.TelemetryId == telemetryId).CountAsync();

		if (resourceWithTelemetryCount > 1)
		{
			return new System.Data.InvalidConstraintException("TelemetryId " + telemetryId + " is used in more than one Resource.");
		}

		// This is reached only when the count is 0 or 1, so the check separates the two.
		var resourceExists = await resourceRepository.GetAll().Where(o => o.TelemetryId == telemetryId).AnyAsync();

		if (!resourceExists)
		{
			return new InvalidOperationException("Resource with telemetryId: " + telemetryId + " does not exists in system");
		}
		return null;
	}
}
