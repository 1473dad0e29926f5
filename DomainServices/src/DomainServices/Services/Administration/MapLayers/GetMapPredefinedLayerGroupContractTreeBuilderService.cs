/*
 * Hands the generic tree builder the object creator that turns MapPredefinedLayerGroup entities
 * into GetMapPredefinedLayerGroupContract nodes. The class adds no logic of its own and only
 * passes that creator to its base.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MapLayers;
using Interfaces.CommonServices;
using Services.CommonServices;

namespace DomainServices.Services.Administration.MapLayers
{
    public class GetMapPredefinedLayerGroupContractTreeBuilderService : TreeBuilderService<MapPredefinedLayerGroup, GetMapPredefinedLayerGroupContract>
    {
        public GetMapPredefinedLayerGroupContractTreeBuilderService(IObjectCreatorService<MapPredefinedLayerGroup, GetMapPredefinedLayerGroupContract> objectCreatorService) : base(objectCreatorService)
        {
        }
    }
}
