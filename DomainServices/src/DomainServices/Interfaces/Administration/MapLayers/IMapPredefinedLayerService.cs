/*
 * Declares the service for predefined map layers and adds export to the shared add, edit,
 * synchronized and uniqueness contracts. Besides list and form reads, it exposes the hydrants and
 * grid layers, either of which may be null, along with their type enums and a raw query for
 * further filtering.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.GridLayer;
using DomainServices.Contracts.Administration.Hydrants;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.MapLayers
{
	public interface IMapPredefinedLayerService : ISynchronizedAdministrativeEntityService<MapPredefinedLayerInputContract, MapPredefinedLayerInputContract, ListIdsContract>, IAddableEntityService<MapPredefinedLayerInputContract>, IEditableEntityService<MapPredefinedLayerInputContract>, IUniqueEntityService, IExportableEntityService<MapPredefinedLayerInputContract>
	{
		Task<List<GetMapPredefinedLayerContract>> GetAll();

		/// <summary>
		/// GetForm is synchronous, while the edit form is loaded asynchronously by id.
		/// </summary>
		MapPredefinedLayerFormContract GetForm();

		Task<MapPredefinedLayerFormContract> GetEditForm(Guid id);

		Task<bool> IsExistingName(string name, Guid? excludeId);

		Task<GetHydrantsLayerContract?> GetHydrantsLayerAsync();

		Task<GetGridLayerContract?> GetGridLayerAsync();

		/// <summary>
		/// Returns an IQueryable, so callers can add filters before the query runs.
		/// </summary>
		IQueryable<MapPredefinedLayer> CreateGetAllQuery();

		Task<List<EnumContract<HydrantsLayerTypeEnum>>> GetHydrantsLayerTypes();

		Task<List<GetMapPredefinedLayerContract>> GetAllNotUnderGroup();

		Task<List<EnumContract<GridLayerTypeEnum>>> GetGridLayerTypes();
	}
}
