/*
 * Declares publish operations for changes to map elements, layers, linked maps, weather info and
 * viewport parameters. Every method takes the map id, an event contract, a persistence flag and a
 * timestamp. All except the viewport method also take the affected item's id.
 */
using DomainServices.Contracts.Maps.Events;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Maps
{
	public interface IMapElementSynchronizationSubservice
	{
		/// <summary>
		/// The timestamp parameter is named by operation: dateCreated for adds, dateModified for
		/// moves and updates, and dateRemoved for removes.
		/// </summary>
		Task PublishMapElementAddEvent(
			Guid mapId,
			MapElementEventContract mapEventContract,
			bool persistence,
			Guid elementId,
			DateTime dateCreated);

		Task PublishMapElementMoveEvent(
			Guid mapId,
			MapElementEventContract mapEventContract,
			bool persistence,
			Guid elementId,
			DateTime dateModified);

		Task PublishMapElementRemoveEvent(
			Guid mapId,
			MapElementEventContract mapEventContract,
			bool persistence,
			Guid elementId,
			DateTime dateRemoved);

		Task PublishMapElementUpdateEvent(
			Guid mapId,
			MapElementEventContract mapEventContract,
			bool persistence,
			Guid elementId,
			DateTime dateModified);

		/// <summary>
		/// Layer events take a MapLayerEventContract but still pass the layer's id through the
		/// parameter named elementId.
		/// </summary>
		Task PublishMapLayerAddEvent(
			Guid mapId,
			MapLayerEventContract mapEventContract,
			bool persistence,
			Guid elementId,
			DateTime dateCreated);

		Task PublishMapLayerRemoveEvent(
			Guid mapId,
			MapLayerEventContract mapEventContract,
			bool persistence,
			Guid elementId,
			DateTime dateRemoved);

		Task PublishMapLayerUpdateEvent(
			Guid mapId,
			MapLayerEventContract mapEventContract,
			bool persistence,
			Guid elementId,
			DateTime dateModified);

		Task PublishMapLinkedMapAddEvent(
			Guid mapId,
			MapLinkedMapEventContract mapEventContract,
			bool persistence,
			Guid elementId,
			DateTime dateCreated);

		Task PublishMapLinkedMapRemoveEvent(
			Guid mapId,
			MapLinkedMapEventContract mapEventContract,
			bool persistence,
			Guid elementId,
			DateTime dateRemoved);

		Task PublishMapLinkedMapUpdateEvent(
			Guid mapId,
			MapLinkedMapEventContract mapEventContract,
			bool persistence,
			Guid elementId,
			DateTime dateModified);

		/// <summary>
		/// Weather info uses the general MapEventContract rather than an element, layer or
		/// linked-map contract.
		/// </summary>
		Task PublishMapWeatherInfoEvent(
			Guid mapId,
			MapEventContract mapEventContract,
			bool persistence,
			Guid elementId,
			DateTime dateModified);

		/// <summary>
		/// The viewport event carries no element id, and its timestamp is named for the map's own
		/// modification date.
		/// </summary>
		Task PublishMapUpdateViewportParametersEvent(
			Guid mapId,
			MapEventContract mapEventContract,
			bool persistence,
			DateTime mapDateModified);
	}
}
