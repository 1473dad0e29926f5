/*
 * Import form of a predefined map layer group that refers to its layers by name. The entity
 * constructor copies the group name and turns each linked layer into a member holding that layer's
 * name. Id is not copied, so it stays null.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Import.PredefinedLayerGroup
{
    public class MapPredefinedLayerGroupInputImportContract : IFormInputContract
    {
        public MapPredefinedLayerGroupInputImportContract()
        { }

        public MapPredefinedLayerGroupInputImportContract(MapPredefinedLayerGroup mapPredefinedLayerGroup)
        {
            Name = mapPredefinedLayerGroup.Name;

            // When Layers is null, Members stays null rather than becoming an empty list, and a
            // layer link without a Layer gives a member with a null Name.
            Members = mapPredefinedLayerGroup.Layers?.Select(s => new MapPredefinedLayerGroupInputImportMember()
            {
                Name = s.Layer?.Name
            })
            .ToList();
        }

        public Guid? Id { get; set; }

        public string Name { get; set; }

        public List<MapPredefinedLayerGroupInputImportMember> Members { get; set; }

        /// <summary>
        /// A null Id is passed on as Guid.Empty, and Name is the only value in the uniqueness list.
        /// </summary>
        public UniqueValueContract GetUniqueValueContract()
        => new(Id ?? Guid.Empty, new List<string>() { Name });
    }

    public class MapPredefinedLayerGroupInputImportMember
    {
        public string? Name { get; set; }
    }
}
