using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MapLayers;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IMapPredefinedLayerSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<MapPredefinedLayer, MapPredefinedLayerInputContract>
{
}
