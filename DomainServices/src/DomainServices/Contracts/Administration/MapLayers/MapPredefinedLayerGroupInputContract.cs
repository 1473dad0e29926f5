/*
 * Converts between a map predefined layer group entity and its form input, where the group's layer
 * links appear as members holding a layer id and an order. GetEntity writes into a given entity or
 * a new one. FillFromEntity, which the entity constructor also runs, reads the values back.
 * GetUniqueValueContract pairs the name with the Id, or with Guid.Empty when Id is null.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.MapLayers;

public class MapPredefinedLayerGroupInputContract : IFormInputContract, IConvertableToEntity<MapPredefinedLayerGroup>, IFillableFromEntity<MapPredefinedLayerGroup>
{
    public Guid? Id { get; set; }
    public Guid? ParentId { get; set; }
    public string Name { get; set; }
    public bool? LoadAutomaticallyOnMap { get; set; }

    public List<MapPredefinedLayerGroupInputMember>? Members { get; set; }

    public MapPredefinedLayerGroupInputContract()
    {
    }

    public MapPredefinedLayerGroupInputContract(MapPredefinedLayerGroup mapPredefinedLayerGroup)
    {
        FillFromEntity(mapPredefinedLayerGroup);
    }

    public UniqueValueContract GetUniqueValueContract()
    {
        return new UniqueValueContract(Id ?? Guid.Empty, [
            Name
        ]);
    }

    public MapPredefinedLayerGroup GetEntity(MapPredefinedLayerGroup entity = null)
    {
        entity ??= new MapPredefinedLayerGroup();

        entity.Name = Name;
        entity.ParentId = ParentId;
        // A null flag is stored as false.
        entity.LoadAutomaticallyOnMap = LoadAutomaticallyOnMap ?? false;
        // A null member list leaves entity.Layers as it was. Any other list, even an empty one,
        // replaces the whole collection.
        if (Members != null)
        {
            // Only the layer id and the order are set on each new link object.
            entity.Layers = Members
                .Select(x => new MapPredefinedLayerGroupLayer
                {
                    MapPredefinedLayerId = x.Id,
                    Order = x.Order
                })
                .ToList();
        }

        return entity;
    }

    public void FillFromEntity(MapPredefinedLayerGroup entity)
    {
        Id = entity.Id;
        Name = entity.Name;
        ParentId = entity.ParentId;
        LoadAutomaticallyOnMap = entity.LoadAutomaticallyOnMap;
        // A null Layers collection gives null Members, so passing the result back through
        // GetEntity leaves the entity's layers unchanged.
        Members = entity.Layers?
                .Select(x => new MapPredefinedLayerGroupInputMember
                {
                    Id = x.MapPredefinedLayerId,
                    Order = x.Order
                })
                .ToList();
    }

    public class MapPredefinedLayerGroupInputMember
    {
        public int Order { get; set; }
        public Guid Id { get; set; }
    }
}
