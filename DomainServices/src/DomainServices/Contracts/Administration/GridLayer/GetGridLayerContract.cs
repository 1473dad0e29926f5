/*
 * Offers the selectable grid layer types together with the selected layer, which defaults to a new
 * instance.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.GridLayer;

public class GetGridLayerContract
{
    public List<EnumContract<GridLayerTypeEnum>>? GridLayerTypes { get; set; }
    public AddEditGridLayerContract SelectedGridLayer { get; set; } = new();
}
