/*
 * Ties one predefined layer to the group given by GroupId, together with its Order inside that
 * group.
 */
namespace DomainServices.Contracts.Administration.MapLayers
{
    public class GetPredefinedGroupLayerContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid GroupId { get; set; }
        public int Order { get; set; }
        public bool LoadAutomaticallyOnMap { get; set; }
    }
}
