/*
 * Paged, sorted inventory query with an optional availability filter, landmark ids (empty by
 * default) and an optional order state.
 */
using Contracts.Material;
using Enums.EntityEnums;
using Enums.PagedSort;
using System;
using System.Collections.Generic;

namespace Contracts.LogisticModule.SortContracts
{
    public class PagedMaterialInventorySortContract : PagedSortContract<MaterialInventoryOrderOptions>
    {
        public bool? FilterAvailable { get; set; }
        public List<Guid> LandmarkIds { get; set; } = [];
        public MaterialOrderState? State { get; set; }
    }
}
