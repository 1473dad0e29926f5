/*
 * Converts a predefined layer group entity into a group contract node whose LayersAsGroups list
 * holds one leaf node per layer link. Create fills in the group's own fields and calls
 * getLayersAsGroups. That method wraps each linked layer in a node of Type "Layer", which carries
 * a full layer contract built by GenerateLayerContract.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MapLayers;
using Interfaces.CommonServices;

namespace DomainServices.Services.Administration.MapLayers
{
    public class MapLayerGroupsContractCreatorService : IObjectCreatorService<MapPredefinedLayerGroup, GetMapPredefinedLayerGroupContract>
    {
        public GetMapPredefinedLayerGroupContract Create(MapPredefinedLayerGroup from)
        {
            // Order is always 0 here. Count is the number of layer links, so a group with two
            // linked layers gets Count 2 and two leaf nodes. from.Layers must be non-null because
            // both Count and the loop dereference it.
            return new GetMapPredefinedLayerGroupContract()
            {
                Id = from.Id,
                ParentId = from.ParentId,
                Order = 0,
                Type = "Group",
                Name = from.Name,
                LoadAutomaticallyOnMap = from.LoadAutomaticallyOnMap,
                LayersAsGroups = getLayersAsGroups(from.Layers),
                Count = from.Layers.Count
            };
        }

        /// <summary>
        /// PasswordExists only tells whether a password is set, so the password value itself never
        /// reaches the contract.
        /// </summary>
        private AddEditMapPredefinedLayerContract GenerateLayerContract(MapPredefinedLayer entity)
        {
            return new AddEditMapPredefinedLayerContract()
            {
                Id = entity.Id,
                Name = entity.Name,
                Url = entity.Url,
                FileName = entity.FileName,
                LayerType = entity.LayerType,
                LoadAutomaticallyOnMap = entity.LoadAutomaticallyOnMap,
                LayerProcessingStatus = entity.LayerProcessingStatus,
                OfflineMapsServerFileName = entity.OfflineMapsServerFileName,
                Visible = entity.Visible,
                VisibleSublayers = entity.VisibleSublayers,
                PortalItemId = entity.PortalItemId,
                LayerFromUrlType = entity.LayerFromUrlType,
                ArcGISOnlineLayerType = entity.ArcGISOnlineLayerType,
                UrlLayerType = entity.UrlLayerType,
                UserName = entity.UserName,
                GroupId = entity.GroupId,
                PasswordExists = !string.IsNullOrEmpty(entity.Password)
            };
        }

        /// <summary>
        /// Each link must have both Layer and Group loaded, since both are dereferenced. A leaf
        /// takes its Id from the layer and its ParentId from the link's group. It gets an empty
        /// Children list, so it has no descendants.
        /// </summary>
        private List<GetMapPredefinedLayerGroupContract> getLayersAsGroups(List<MapPredefinedLayerGroupLayer> entities)
        {
            var result = new List<GetMapPredefinedLayerGroupContract>();

            foreach (var layer in entities)
            {
                result.Add(new GetMapPredefinedLayerGroupContract()
                {
                    Name = layer.Layer.Name,
                    Type = "Layer",
                    layer = GenerateLayerContract(layer.Layer),
                    Id = layer.Layer.Id,
                    ParentId = layer.Group.Id,
                    Children = new()
                });
            }

            return result;
        }
    }
}
