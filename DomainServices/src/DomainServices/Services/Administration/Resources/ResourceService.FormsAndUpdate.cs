/*
 * Builds the data behind the resource create/edit form, answers uniqueness questions about
 * resources, and applies edits to an existing resource. GetForm(Guid) loads the resource with its
 * related collections and reuses GetForm(entity) for the lookup lists. It then builds the resource
 * contract by matching against the symbols and radio channels already fetched. Update runs inside
 * one transaction: it rebuilds special equipment, hands the contract to the synchronization
 * subservice, then updates sharing, devices, stream and mapping. Client notification and
 * stored-event publishing happen only after the commit. The listing queries exclude soft-deleted,
 * single-mission and grouping resources.
 */
using Common;
using Common.Constants;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainModel.Entitites.General;
using DomainModel.Interfaces;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Administration.Resources.TelemetryIdUniqueness;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Administration.VideoStreamUrls;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Framework.Exceptions;
using Interfaces.CommonServices;
using Interfaces.Notifiers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using ChangeEvents;

namespace DomainServices.Services.Administration.Resources
{
	public partial class ResourceService : IResourceService,
		IImportableEntityService<AddEditResourceContract>,
		IUniqueEntityService,
		IAddableEntityService<AddEditResourceContract>,
		IEditableEntityService<AddEditResourceContract>,
		ISynchronizedAdministrativeEntityService<AddEditResourceContract, AddEditResourceContract, ListIdsContract>,
		IExportableEntityService<ResourceImportContract>,
		IImportableAdministrativeEntityService
	{
		/// <summary>
		/// Returns a deferred query of live, ordinary resources, ordered by service type and then
		/// by name; nothing runs until the caller enumerates it.
		/// </summary>
		public IQueryable<Resource> CreateGetAllQuery()
		{
			return resourceRepository.GetMany(e => e.DeleteDate == null && !e.IsSingleMissionResource && !e.IsGroupingResource)
				.OrderBy(x => x.ServiceType)
				.ThenBy(x => x.Name);
		}

		/// <summary>
		/// Same filter and ordering as the repository overload, but built on a caller-supplied
		/// context so it can join that context's unit of work; the two filters must be kept
		/// identical.
		/// </summary>
		public IQueryable<Resource> CreateGetAllQuery(DataEntitiesContext ctx)
		{
			return ctx.Resources
				.Where(e => e.DeleteDate == null && !e.IsSingleMissionResource && !e.IsGroupingResource)
				.OrderBy(x => x.ServiceType)
				.ThenBy(x => x.Name);
		}

		/// <summary>
		/// The entity is optional: for a new resource it is null, so entity?.DepartmentId passes
		/// null to the department-station lookup. Each lookup is awaited in turn before the
		/// contract is assembled.
		/// </summary>
		public async Task<GetResourceFormContract> GetForm(Resource entity = null)
		{
			List<SpecialEquipmentContract> specialEquipments = await GetSpecialEquipmentContracts().ToListAsync();
			List<SymbolContract> symbols = await GetSymbols().ToListAsync();
			List<ResourceTypeContract> resourceTypes = await GetResourcesTypes().ToListAsync();
			List<GetCompactRadioChannelContract> radioChannels = radioChannelService.GetAllCompact();
			List<AbbreviatedNamedItemContract> stations = await resourceSubservice.GetStations();
			// The same department list feeds both the flat DepartmentStations list and the tree
			// built for AdministrativeDepartmentStations below.
			List<DepartmentStation> departments = await resourceSubservice.GetDepartmentStations(entity?.DepartmentId);

			List<CommunicationDeviceContract> devices = await resourceSubservice.GetCommunicationDevices();
			List<VideoStreamUrlContract> videoStreamUrls = await resourceSubservice.GetVideoStreamUrls();
			List<BaseEntityContract> districts = await resourceSubservice.GetDistricts();
			List<AwareMappingContract> awareMappings = await resourceTelemetryDataService.GetAwareMappings();

			return new GetResourceFormContract
			{
				ServiceTypes = EnumHelper.GetVisibleEnumContractList<ResourceServicesEnum>(),
				SpecialEquipments = specialEquipments,
				ResourceTypes = resourceTypes,
				Symbols = symbols,
				RadioChannels = radioChannels,
				Stations = stations,
				DepartmentStations = departments.Select(d => new AbbreviatedNamedItemContract(d)).ToList(),
				CommunicationDevices = devices,
				StreamTypes = EnumHelper.GetEnumContractList<ResourceStreamTypeEnum>(),
				VideoStreamUrls = videoStreamUrls,
				Districts = districts,
				AwareMappings = awareMappings,
				AdministrativeDepartmentStations = treeBuilderService.Build(departments)
			};
		}

		/// <summary>
		/// The string include paths make the related collections available to GetResourceContract,
		/// which reads ResourceSpecialEquipment, StreamInformation and ResourceType from the
		/// entity.
		/// </summary>
		public async Task<GetResourceFormContract> GetForm(Guid id)
		{
			var entity = await resourceRepository.GetSingleByIdAsync
				(
					id,
					"StreamInformation",
					"StreamInformation.Urls",
					"ResourceSpecialEquipment",
					"ResourceType",
					"AwareMapping",
					"AdministrativeDepartmentStations"
				);

			var result = await GetForm(entity);

			var currentUser = await userSessionManager.GetCurrentUserSession();

			// Passes the symbol and radio-channel lists already loaded for the form, so the
			// resource's own symbol and channel are matched in memory.
			var resourceContract = await GetResourceContract(entity, result.Symbols, currentUser, result.RadioChannels);

			result.Resource = resourceContract;

			// GetResourcesTypes drops soft-deleted types, so a resource whose type was deleted
			// would find its type missing from the list; it is appended so the form can still show
			// the current value.
			if (entity.ResourceType is { DeleteDate: not null })
			{
				result.ResourceTypes.Add(new ResourceTypeContract(entity.ResourceType));
			}

			return result;
		}

		public async Task<GetResourceFormContract> GetEditForm(Guid id)
		{
			return await GetForm(id);
		}

		public async Task<bool> GetExternalIdExists(string externalId, Guid? excludeResourceId)
		{
			// A null excludeResourceId excludes nothing, so every live resource is checked; when
			// editing, passing the resource's own id stops it matching itself.
			return await resourceRepository.AnyAsync(f => f.ExternalId == externalId && f.Id != excludeResourceId && f.DeleteDate == null);
		}
		/// <summary>
		/// Resources created through the API are ignored, as are soft-deleted ones. For example,
		/// two live non-API resources named the same with the same service type give 2, or 1 when
		/// one of them is excluded.
		/// </summary>
		public async Task<int> CountResourcesWithNameAndServiceType(string resourceName, ResourceServicesEnum serviceType, Guid? excludeResourceId)
		{
			return await resourceRepository
				.GetMany(f => f.Name == resourceName
					&& f.ServiceType == serviceType
					&& f.DeleteDate == null
					&& f.Id != excludeResourceId
					&& !f.CreatedWithAPI)
				.CountAsync();
		}

		public async Task<IsTelemetryIdAlreadyUsedResultContract> IsTelemetryIdAlreadyUsed(string telemetryId, Guid? excludeResourceId)
		{
			return await resourceSubservice.IsTelemetryIdAlreadyUsed(telemetryId, excludeResourceId);
		}

		public Task<ResourceUsingDeviceContract?> GetResourceUsingDeviceByMonitorigId(string monitoringId)
		{
			return resourceDeviceReadingSubservice.GetResourceUsingDeviceByMonitorigId(monitoringId);
		}

		public Task<bool> IsOptaAlreadyUsed(string opta, Guid? missionId, Guid? excludeResourceId)
		{
			return resourceDeviceReadingSubservice.IsOptaAlreadyUsed(opta, missionId, excludeResourceId);
		}

		#region Private Methods
		/// <summary>
		/// Radio channel and symbol stay null when the resource has no id for them or the id is not
		/// in the supplied list.
		/// </summary>
		private async Task<GetResourceContract> GetResourceContract(Resource resource, List<SymbolContract> symbols, UserSessionContract userSession, List<GetCompactRadioChannelContract> radioChannels)
		{
			GetCompactRadioChannelContract? radioChannel = null;
			if (resource.RadioChannelId != null)
			{
				radioChannel = radioChannels.Find((channel) => channel.Id == resource.RadioChannelId);
			}

			SymbolContract? symbol = resource.SymbolId != null ? symbols.FirstOrDefault(f => f.Id == resource.SymbolId) : null;

			List<ResourceDeviceContract> devices =
					await resourceDeviceReadingSubservice.GetDevicesByResourceId(resource.Id);

			ResourceUpdateInformationContract resourceUpdateInformation = await GetUpdateInformation(resource);

			return new GetResourceContract(
				resource,
				symbol,
				resource.ResourceSpecialEquipment,
				devices,
				resource.StreamInformation,
				resourceUpdateInformation,

				administrativeEntityCreateInformationContract: new AdministrativeEntityCreateInformationContract()
				{
					CreatorDepartmentId = resource?.Creator?.CreatorDepartmentStationId,
					CreatorDepartment = await administrativeEntityService.GetCreatorDepartment(resource?.Creator?.CreatorDepartmentStationId, resource?.Creator?.SynchronizationRole),
					DateCreated = resource.DateCreated
				},
				editPermission: await administrativeEntityService.GetEditPermissionAsync<Resource, ResourceAdministrativeDepartmentStation>(resource, userSession.SynchronizationRole, resource.DepartmentId)
			)
			{ RadioChannelCompact = radioChannel };

		}

		/// <summary>
		/// Only the last modification date is filled; the method has no await, so its task
		/// completes synchronously.
		/// </summary>
		private async Task<ResourceUpdateInformationContract> GetUpdateInformation(Resource resource)
		{
			ResourceUpdateInformationContract result = new ResourceUpdateInformationContract();
			result.LastModificationDate = resource.DateModified;
			return result;
		}

		private IQueryable<SpecialEquipmentContract> GetSpecialEquipmentContracts()
		{
			return specialEquipmentRepository.GetAll()
				.OrderBy(x => x.Name)
				.Select(x => new SpecialEquipmentContract(x));
		}

		private IQueryable<SymbolContract> GetSymbols()
		{
			return symbolRepository.GetAll().Select(symbol => new SymbolContract(symbol));
		}

		/// <summary>
		/// Soft-deleted types are excluded here, which is why GetForm(Guid) re-adds a deleted type
		/// that is still assigned.
		/// </summary>
		private IQueryable<ResourceTypeContract> GetResourcesTypes()
		{
			return resourceTypeRepository.GetMany(x => x.DeleteDate == null).Include(u => u.Symbol).OrderBy(u => u.Description)
				.Select(u => new ResourceTypeContract(u));
		}

		private async Task Update(AddEditResourceContract editContract, SynchronizedEntityModificationParams? syncedEntityParams = null)
		{
			// The scope is opened first so every write below, including the special-equipment
			// deletions, belongs to one transaction; leaving early by an exception disposes it
			// without committing.
			using var scope = dataContextProvider.CreateTransactionScope();
			if (editContract.Id == Guid.Empty)
			{
				throw new ArgumentOutOfRangeException(nameof(editContract.Id), $"Incorrect {editContract.Id} value for update");
			}

			// Every existing special-equipment row for the resource is deleted unconditionally. A
			// null or empty SpecialEquipments list therefore leaves none of the old rows behind.
			var specialEquipments = await resourceSpecialEquipmentRepository
				.GetMany(e => e.ResourceId == editContract.Id)
				.ToListAsync();
			await resourceSpecialEquipmentRepository.DeleteRangeAsync(specialEquipments);

			if (editContract.SpecialEquipments?.Any() == true)
			{
				// Replaces the incoming list with the upserted version, whose SpecialEquipmentId
				// values point at stored predefined items.
				editContract.SpecialEquipments = await AddUpdatePredefinedSpecialEquipment(editContract.SpecialEquipments);
			}

			Resource entity = await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, false));
			// Sharing is skipped only when IgnoreShareOptions is exactly true; null is treated
			// like false.
			if (editContract.IgnoreShareOptions != true) await HandleAdminDepartmentStationsUpdate(entity.Id, editContract, resourceAdministrativeDepartmentStationRepository);

			await resourceDeviceModificationService.UpsertPredefinedResourceDevices(entity.Id, editContract.Devices);

			await resourceStreamService.UpsertResourceStream(entity.Id, editContract.StreamInformation);
			await resourceTelemetryDataService.UpdateAwareMappingForResource(entity.Id, editContract.AwareMappingId);

			// Committing before notifying means clients and published events are only triggered
			// once the changes are saved.
			await scope.CommitAsync();

			await resourcesClientNotifier.ResourceChanged(new ResourceChangedEvent()
			{
				Id = editContract.Id.Value,
				ActionType = ActionTypeEnum.Update,
				DepartmentStationId = entity.DepartmentId
			});
			await synchronizationSubservice.PublishStoredEvents();
		}

		/// <summary>
		/// Upserts the predefined special-equipment catalogue for the given entries and returns new
		/// contracts bound to the stored items. Null entries are dropped, and a single query loads
		/// every candidate by external id or id.
		/// </summary>
		private async Task<List<ResourceSpecialEquipmentContract>> AddUpdatePredefinedSpecialEquipment(List<ResourceSpecialEquipmentContract> contract)
		{
			contract = contract.Where(x => x != null).ToList();
			var externalIds = contract.Where(x => x.ExternalId != null).Select(c => c.ExternalId).ToList();
			var specialEquipmentIds = contract.Select(c => c.SpecialEquipmentId).ToList();

			var existingSpecialEquipments = await predefindedSpecialEquipmentRepository.GetMany(x => externalIds.Contains(x.ExternalId) || specialEquipmentIds.Contains(x.Id)).ToListAsync();

			var res = new List<ResourceSpecialEquipmentContract>();
			foreach (var equipment in contract)
			{
				// A stored item matches on external id only when its own external id is not blank;
				// otherwise only the id can match. For example, an entry with ExternalId X1 and an
				// empty SpecialEquipmentId still matches a stored item whose ExternalId is X1.
				var existingSpecialEquipment = existingSpecialEquipments.FirstOrDefault(x => (!string.IsNullOrWhiteSpace(x.ExternalId) && x.ExternalId == equipment.ExternalId) || x.Id == equipment.SpecialEquipmentId);
				if (existingSpecialEquipment != null)
				{
					// Name and unit keep their stored values when the entry's value is null, but
					// AdditionalInfo is always overwritten, even with null.
					existingSpecialEquipment.Name = equipment.SpecialEquipmentName ?? existingSpecialEquipment.Name;
					existingSpecialEquipment.AdditionalInfo = equipment.AdditionalInfo;
					existingSpecialEquipment.UnitOfMeasure = equipment.UnitOfMeasure ?? existingSpecialEquipment.UnitOfMeasure;
					// The input entry is also rewritten, so the caller's list carries the resolved
					// id.
					equipment.SpecialEquipmentId = existingSpecialEquipment.Id;

					predefindedSpecialEquipmentRepository.Update(existingSpecialEquipment);

					res.Add(new ResourceSpecialEquipmentContract()
					{
						ResourceId = equipment.ResourceId,
						SpecialEquipmentId = existingSpecialEquipment.Id,
						ExternalId = existingSpecialEquipment.ExternalId,
						AdditionalInfo = equipment.AdditionalInfo,
						UnitOfMeasure = equipment.UnitOfMeasure,
						SpecialEquipmentName = existingSpecialEquipment.Name,
						Amount = equipment.Amount
					});
				}
				else
				{
					// With no match, a new predefined item is created from the entry's own values.
					var newSpecialEquipment = new SpecialEquipment()
					{
						ExternalId = equipment.ExternalId,
						Name = equipment.SpecialEquipmentName,
						AdditionalInfo = equipment.AdditionalInfo,
						UnitOfMeasure = equipment.UnitOfMeasure
					};
					equipment.SpecialEquipmentId = predefindedSpecialEquipmentRepository.Add(newSpecialEquipment);

					res.Add(new ResourceSpecialEquipmentContract()
					{
						ResourceId = equipment.ResourceId,
						SpecialEquipmentId = newSpecialEquipment.Id,
						ExternalId = newSpecialEquipment.ExternalId,
						AdditionalInfo = newSpecialEquipment.AdditionalInfo,
						UnitOfMeasure = newSpecialEquipment.UnitOfMeasure,
						SpecialEquipmentName = newSpecialEquipment.Name,
						Amount = equipment.Amount
					});
				}
			}

			return res;
		}

		private bool IsDeletable(Guid resourceId)
		{
			// Returns false when the mission-resource repository has any row whose Id equals the
			// given id; the query runs synchronously.
			return !missionResourceRepository.Any(p => p.Id == resourceId);
		}

		#endregion
	}
}
