/*
 * Data for the layer edit form: the selectable layer types and URL layer kinds as EnumContract
 * lists, plus the layer being edited.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.MapLayers
{
    public class MapPredefinedLayerFormContract
    {
        public List<EnumContract<PredefinedMapLayerTypeEnum>> LayerTypes { get; set; }
        public List<EnumContract<LayerFromUrlTypeEnum>> LayerFromUrlTypes { get; set; }
        public AddEditMapPredefinedLayerContract Layer { get; set; }
    }
}
