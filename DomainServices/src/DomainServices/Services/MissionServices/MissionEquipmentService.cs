/*
 * Manages the equipment attached to a mission: it reads one item with its resource links, adds an
 * item alone or with its links, edits the requested amount and the link selections, and deletes an
 * item. Each write runs inside a transaction scope from the data context provider. After commit,
 * Add, Edit and Delete emit a mission synchronization event, and every write notifies clients
 * through the equipment notifier. AddEquipmentWithResources builds the record from an incoming
 * contract, keeping its ids, and emits no synchronization event. Reading the whole list for a
 * mission is passed to the mission service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using Contracts.Common;
using Contracts.Mission.MissionEquipment;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using Dto.Equipment;
using Entitites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Mission;
using Interfaces.Notifiers;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.MissionServices
{
	public class MissionEquipmentService : IMissionEquipmentService
    {
	    private readonly IRepository<MissionEquipmentResource> _missionEquipmentResourceRepository;

		private readonly IRepository<Mission> _missionRepository;
		
		private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;
        
        private readonly IMissionEquipmentClientNotifier _missionEquipmentClientNotifier;
        
        private readonly IRepository<MissionEquipment> _missionEquipmentRepository;
        
        /// <summary>
        /// Receives one event for each committed add, edit or delete, keyed by mission id and
        /// equipment id.
        /// </summary>
        private readonly ISynchronizationEventsSubservice _synchronizationEventsSubservice;
        
        private readonly IMissionService _missionService;

		public MissionEquipmentService(IRepository<MissionEquipmentResource> missionEquipmentResourceRepository, IRepository<Mission> missionRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, IMissionEquipmentClientNotifier missionEquipmentClientNotifier, IRepository<MissionEquipment> missionEquipmentRepository, ISynchronizationEventsSubservice synchronizationEventsSubservice, IMissionService missionService)
		{
			_missionEquipmentResourceRepository = missionEquipmentResourceRepository;
			_missionRepository = missionRepository;
			_dataContextProvider = dataContextProvider;
			_missionEquipmentClientNotifier = missionEquipmentClientNotifier;
			_missionEquipmentRepository = missionEquipmentRepository;
			_synchronizationEventsSubservice = synchronizationEventsSubservice;
			_missionService = missionService;
		}

		/// <summary>
		/// Runs no query of its own; the mission service builds the list.
		/// </summary>
		public async Task<List<MissionRelatedEquipmentDto>> Get(Guid missionId)
		{
			var result = await _missionService.GetRelatedEquipment(missionId);
			
			return result;
		}

		public async Task<MissionRelatedEquipmentDto> GetById(Guid missionEquipmentId)
		{
			// The includes load each link's mission resource and its resource, plus the mission
			// with its child missions, so the DTO below needs no further queries; an unknown id
			// gives null.
			var missionEquipment = await _missionEquipmentRepository.GetMany(x => x.Id == missionEquipmentId)
				.Include(x => x.Equipment)
				.Include(x => x.MissionEquipmentResources)
				.ThenInclude(x => x.MissionResource)
				.ThenInclude(x => x.Resource)
				.Include(x => x.Mission)
				.ThenInclude(x => x.ChildMissions)
				.FirstOrDefaultAsync();

			var fromResources = new List<MissionRelatedEquipmentFromResourcesDto>();

			// An unknown id yields an empty DTO rather than null, so callers get default values
			// instead of a null check.
			if (missionEquipment == null)
			{
				return new MissionRelatedEquipmentDto();
			}
			
			// The fallback only matters if the collection is null; an item with no links gives an
			// empty FromResources.
			foreach (var equipmentResource in missionEquipment?.MissionEquipmentResources ?? new List<MissionEquipmentResource>())
			{
				// Every row copies Supplied from the parent equipment, and IsParentMission is true
				// for all rows when the mission has at least one child mission.
				fromResources.Add(new MissionRelatedEquipmentFromResourcesDto
				{
					Abbreviation = equipmentResource.MissionResource.Resource.Abbreviation,
					IsParentMission = missionEquipment.Mission.ChildMissions?.Any() ?? false,
					IsSelected = equipmentResource.IsSelected,
					MissionResourceId = equipmentResource.MissionResourceId,
					MissionEquipmentResourceId = equipmentResource.Id,
					ResourceName = equipmentResource.MissionResource.Name,
					Supplied = missionEquipment.Supplied
				});
			}

			// Abbreviation stays empty at the equipment level; abbreviations appear only per
			// resource in FromResources.
			return new MissionRelatedEquipmentDto
			{
				Abbreviation = "",
				EquipmentId = missionEquipment.EquipmentId,
				FromResources = fromResources,
				MissionEquipmentId = missionEquipment.Id,
				Requested = missionEquipment.Requested,
				Name = missionEquipment.Equipment.Name,
				IsParentMission = missionEquipment.Mission.ChildMissions?.Any() ?? false,
				UnitOfMeasure = missionEquipment.Equipment.UnitOfMeasure
			};
		}

		public async Task<AddMissionEquipmentResultContract> Add(AddEditMissionEquipmentContract addMissionEquipmentContract, Guid missionId)
		{
			// A null contract throws before any transaction is opened.
			if (addMissionEquipmentContract == null)
			{
				throw new ArgumentNullException(nameof(addMissionEquipmentContract));
			}

			using (var scope = _dataContextProvider.CreateTransactionScope())
			{
				var mission = await _missionRepository.GetSingleByIdAsync(missionId, "ParentMission");

				// The id is generated here; Requested and Supplied are not set, so the sync
				// contract carries whatever the new entity holds.
				var createdMissionEquipment = new MissionEquipment
				{
					Id = Guid.NewGuid(),
					DateCreated = DateTime.UtcNow,
					DateInsertedInDatabase = DateTime.UtcNow,
					DateUpdatedInDatabase = DateTime.UtcNow,
					DateModified = DateTime.UtcNow,
					MissionId = missionId,
					EquipmentId = addMissionEquipmentContract.EquipmentId
				};

				var res = await _missionEquipmentRepository.AddAsync(createdMissionEquipment);
				
				// The commit comes before the event and the notification, so listeners only hear
				// about a saved record.
				await scope.CommitAsync();
				
                // The tuples use the order (link id, mission resource id, selected), which
                // AddEquipmentWithResources reads back as Item1, Item2 and Item3; a null
                // collection becomes an empty list.
                var addContract = new AddInitialMissionEquipmentContract
                {
	                Id = createdMissionEquipment.Id,
                    MissionId = missionId,
                    Requested = createdMissionEquipment.Requested,
                    Supplied = createdMissionEquipment.Supplied,
                    EquipmentId = createdMissionEquipment.EquipmentId,
                    MissionEquipmentResources = createdMissionEquipment.MissionEquipmentResources?.Select(s => new Tuple<Guid, Guid, bool>(s.Id, s.MissionResourceId, s.IsSelected)).ToList() ?? new()
                };

				// The event carries the record's DateCreated.
				var contract = new BaseSynchronizationCreateContract<AddInitialMissionEquipmentContract>(addContract, createdMissionEquipment.DateCreated);
				
				// SiteId comes from the new entity and is not assigned in this method.
				var eqEvent = new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_SpecialEquipment_Add, SynchronizationEventCategory.Mission, missionId, contract, createdMissionEquipment.Id, createdMissionEquipment.SiteId);
				
				await _synchronizationEventsSubservice.EmitEvent(eqEvent);

				await _missionEquipmentClientNotifier.MissionEquipmentChanged(new ChangeEvents.EquipmentChangedEvent
				{
					MissionId = missionId,
					ActionType = ActionTypeEnum.Add,
					ObjectId = res
				});
				
				// FromResources is empty because a newly added item has no resource links yet.
				return new AddMissionEquipmentResultContract
				{
					Id = createdMissionEquipment.Id,
					EquipmentId = addMissionEquipmentContract.EquipmentId,
					FromResources = new()
				};
			}
		}
		
		public async Task<AddMissionEquipmentResultContract> AddEquipmentWithResources(AddInitialMissionEquipmentContract addMissionEquipmentContract)
		{
			// A null or Guid.Empty equipment id returns an empty result without touching the
			// database.
			if (addMissionEquipmentContract.EquipmentId == null || addMissionEquipmentContract.EquipmentId == Guid.Empty) return new AddMissionEquipmentResultContract();
			
			using (var scope = _dataContextProvider.CreateTransactionScope())
			{
				var mission = await _missionRepository.GetSingleByIdAsync(addMissionEquipmentContract.MissionId, "ParentMission");

				// Unlike Add, the id comes from the contract, so the record keeps the id it was
				// created with elsewhere.
				var createdMissionEquipment = new MissionEquipment
				{
					Id = addMissionEquipmentContract.Id,
					DateCreated = DateTime.UtcNow,
					DateInsertedInDatabase = DateTime.UtcNow,
					DateUpdatedInDatabase = DateTime.UtcNow,
					DateModified = DateTime.UtcNow,
					MissionId = addMissionEquipmentContract.MissionId,
					EquipmentId = addMissionEquipmentContract.EquipmentId.Value
				};

				var res = await _missionEquipmentRepository.AddAsync(createdMissionEquipment);

				// Clients are notified here, before the resource links are added and before the
				// commit.
				await _missionEquipmentClientNotifier.MissionEquipmentChanged(new ChangeEvents.EquipmentChangedEvent
				{
					MissionId = addMissionEquipmentContract.MissionId,
					ActionType = ActionTypeEnum.Add,
					ObjectId = res
				});

				// Each tuple becomes one link with its given id; Item2 is the mission resource and
				// Item3 the selection flag.
				foreach (var resource in addMissionEquipmentContract.MissionEquipmentResources)
				{
					_missionEquipmentResourceRepository.Add(new MissionEquipmentResource
					{
						Id = resource.Item1,
						DateCreated = DateTime.UtcNow,
						DateModified = DateTime.UtcNow,
						DateInsertedInDatabase = DateTime.UtcNow,
						DateUpdatedInDatabase = DateTime.UtcNow,
						DateModifiedHasBeenSet = true,
						MissionResourceId = resource.Item2,
						MissionEquipmentId = createdMissionEquipment.Id,
						IsSelected = resource.Item3
					});
				}
				
				// One commit saves the equipment and all its links together.
				await scope.CommitAsync();

				return new AddMissionEquipmentResultContract
				{
					Id = createdMissionEquipment.Id,
					EquipmentId = addMissionEquipmentContract.EquipmentId.Value,
					FromResources = new()
				};
			}
		}

		public async Task<bool> Delete(Guid missionEquipmentId)
		{
			// If no item matches, the method returns false and the scope is left without a commit,
			// so nothing changes.
			using (var scope = _dataContextProvider.CreateTransactionScope())
			{
				// ParentMission is loaded for the second notification below, and the links are
				// loaded so they can be deleted first.
				var missionEquipment = await _missionEquipmentRepository.GetMany(q => missionEquipmentId == q.Id)
					.Include(q => q.Mission)
					.ThenInclude(q => q.ParentMission)
					.Include(q => q.MissionEquipmentResources)
					.FirstOrDefaultAsync();
					
				if (missionEquipment == null)
				{
					return false;
				}
				
				// The links are removed before the equipment, in the same transaction, so no link
				// is left pointing at the deleted record.
				if (missionEquipment.MissionEquipmentResources.Any())
				{
					await _missionEquipmentResourceRepository.DeleteRangeAsync(missionEquipment.MissionEquipmentResources);
				}

				await _missionEquipmentRepository.DeleteAsync(missionEquipment);
				await scope.CommitAsync();
				
				// The delete contract is stamped with the current time, not with a date taken from
				// the record.
				var contract = new BaseSynchronizationDeleteContract(DateTime.UtcNow);
				
				var eqEvent = new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_SpecialEquipment_Delete, SynchronizationEventCategory.Mission, missionEquipment.MissionId, contract, missionEquipmentId, missionEquipment.SiteId);
				
				await _synchronizationEventsSubservice.EmitEvent(eqEvent);

				await _missionEquipmentClientNotifier.MissionEquipmentChanged(new ChangeEvents.EquipmentChangedEvent
				{
					MissionId = missionEquipment.MissionId,
					ActionType = ActionTypeEnum.Delete,
					ObjectId = missionEquipment.Id
				});

				// When the mission has a parent, a second delete notice with the same object id
				// goes to the parent mission, so its listeners are told as well.
				if (missionEquipment.Mission.ParentMission != null)
				{
					await _missionEquipmentClientNotifier.MissionEquipmentChanged(new ChangeEvents.EquipmentChangedEvent
					{
						MissionId = missionEquipment.Mission.ParentMission.Id,
						ActionType = ActionTypeEnum.Delete,
						ObjectId = missionEquipment.Id
					});
				}
				
				return true;
			}
		}

		public async Task<OperationResultContract> Edit(AddEditMissionEquipmentContract editMissionEquipmentContract, Guid missionEquipmentId)
        {
        	await using (var scope = _dataContextProvider.CreateTransactionScope())
        	{
        		// The string include paths load the links, the mission and its child missions.
        		var missionEquipment = await _missionEquipmentRepository.GetFirstOrDefaultAsync(
					m => m.Id == missionEquipmentId,
					"MissionEquipmentResources", "Mission", "Mission.ChildMissions");
				
        		if (missionEquipment == null)
				{
					// A missing item yields a failed result that carries its id and an empty
					// message, instead of an exception.
					return new AddManyOperationResultContract(new Guid[] {missionEquipmentId}, false, "");
				}
				
				// Resources of the same equipment in the child missions are loaded too, so one
				// edit also resets their selection flags below. If there
				// are no child missions, only the equipment's own resources are edited.
				var addedMissionEquipmentResources = await _missionEquipmentRepository.GetMany(q => missionEquipment.Mission.ChildMissions.Select(m => m.Id).Contains(q.MissionId) && q.EquipmentId == missionEquipment.EquipmentId)
					.SelectMany(q => q.MissionEquipmentResources)
					.ToListAsync();

				var miEqResources = new List<MissionEquipmentResource>();

				if (missionEquipment.MissionEquipmentResources != null)
				{
					miEqResources.AddRange(missionEquipment.MissionEquipmentResources);
				}
				
				// The combined list holds the item's own links followed by the matching links in
				// child missions.
				miEqResources.AddRange(addedMissionEquipmentResources);

				missionEquipment.Requested = editMissionEquipmentContract.Requested;

				// The loop runs only when the item's own links are loaded, but it then covers the
				// child links too. A link stays selected only if its id is in the contract.
				// Example: links A, B and C with only A in the contract give A true and B and C
				// false. An empty contract list clears every flag.
				if (missionEquipment.MissionEquipmentResources != null)
				{
					foreach (var missionEquipmentResource in miEqResources)
					{
						var equipmentResource =
							editMissionEquipmentContract.MissionEquipmentResources.Where(q => q.MissionEquipmentResourceId == missionEquipmentResource.Id)
								.FirstOrDefault();

						missionEquipmentResource.IsSelected = equipmentResource != null;
					}
				}


				await _missionEquipmentRepository.UpdateAsync(missionEquipment);
				// The requested amount and the link flags are saved in one commit, before any
				// event is sent.
				await scope.CommitAsync();
				
				// The edit contract itself is the event payload, whereas Add and Delete wrap
				// theirs in base synchronization contracts.
				var eqEvent = new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_SpecialEquipment_Edit, SynchronizationEventCategory.Mission, missionEquipment.MissionId, editMissionEquipmentContract, missionEquipment.Id, missionEquipment.SiteId);
				
				await _synchronizationEventsSubservice.EmitEvent(eqEvent);
				
				await _missionEquipmentClientNotifier.MissionEquipmentChanged(new ChangeEvents.EquipmentChangedEvent
				{
					MissionId = missionEquipment.MissionId,
					ActionType = ActionTypeEnum.Update,
					ObjectId = missionEquipment.Id
				});

				// Success returns a default OperationResultContract, while the not-found case uses
				// the add-many result type.
				return new OperationResultContract();
        	}
        }
    }
}
