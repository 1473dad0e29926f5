/*
 * Requests adding several layers to one map; both the map id and the layer list are marked
 * required.
 */
using System;
using System.Collections.Generic;
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Maps;

public class AddPredefinedLayersContract
{
    [TranslatedRequired]
    public Guid MapId { get; set; }

    [TranslatedRequired]
    public IList<CreateMapMapLayerContract> LayersContracts { get; set; }
}
