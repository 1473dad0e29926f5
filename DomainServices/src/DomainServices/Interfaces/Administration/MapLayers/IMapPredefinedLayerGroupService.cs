/*
 * Declares the service for predefined map layer groups, which hold layers and can be nested under
 * a parent. Beyond the shared add, edit, synchronized and uniqueness contracts, it offers several
 * list views: full, flattened, groups only and per map. It also provides forms, export, deleting
 * groups together with their layers, adding a layer directly into a group, and moving a group to
 * another parent.
 */
using Common.Enums.EntityEnums;
using Contracts.Administration.MapLayers;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import.PredefinedLayerGroup;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.MapLayers
{
	public interface IMapPredefinedLayerGroupService :
		ISynchronizedAdministrativeEntityService<MapPredefinedLayerGroupInputContract, MapPredefinedLayerGroupInputContract, ListIdsContract>,
		IAddableEntityService<MapPredefinedLayerGroupInputContract>,
		IEditableEntityService<MapPredefinedLayerGroupInputContract>,
		IUniqueEntityService
	{
		Task<List<GetMapPredefinedLayerGroupContract>> GetAll();

		Task<List<GetMapPredefinedLayerGroupContract>> GetFlattenGroups();

		Task<List<GetMapPredefinedLayerGroupContract>> GetOnlyGroups();

		Task<List<GetMapPredefinedLayerGroupContract>> GetAllForMapEidt(Guid mapId);

		Task<MapPredefinedLayerGroupFormContract> GetForm();

		Task<MapPredefinedLayerGroupFormContract> GetEditForm(Guid id);

		Task<bool> IsExistingName(string name, Guid? excludeId);

		/// <summary>
		/// entityIds is optional and defaults to null.
		/// </summary>
		Task<IList<MapPredefinedLayerGroupInputImportContract>> GetEntitesGroupToExport(List<Guid>? entityIds = null);

		/// <summary>
		/// The optional dateDeleted, dateModified and sync parameters here and below default to
		/// null, so callers may omit them.
		/// </summary>
		Task<OperationResultContract> DeleteManyGroupsAndLayers(
			ListIdsContract contract,
			DateTime? dateDeleted = null
		);

		Task<AddOperationResultContract> AddLayerAndAssignToGroup(
			MapPredefinedLayerInputContract addContract,
			SynchronizedEntityCreationParams? syncedEntityParams = null
		);

		Task<OperationResultContract> ChangeParent(
			LayerGroupParentChangeContract contract,
			DateTime? dateModified = null,
			SynchronizedEntityModificationParams? syncedEntityParams = null
		);

		Task<MapPredefinedLayerGroup> GetGroupEntity(Guid Id);
	}
}
