/*
 * Offers the selectable hydrants layer types together with the selected layer, which defaults to a
 * new instance.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.Hydrants;

public class GetHydrantsLayerContract
{
    public List<EnumContract<HydrantsLayerTypeEnum>>? HydrantsLayerTypes { get; set; }
    public AddEditHydrantsLayerContract SelectedHydrantsLayer { get; set; } = new();
}
