/*
 * Paged, sorted stock query with an optional availability filter and a landmark id list that
 * starts empty.
 */
using Contracts.LogisticModule.SortContracts;
using Contracts.Material;
using Enums;
using System;
using System.Collections.Generic;

namespace Contracts.LogisticModule.SortContracts
{
    public class PagedMaterialStockSortContract : PagedSortContract<MaterialStockOrderOptions>
    {
        public bool? FilterAvailable { get; set; }
        public List<Guid> LandmarkIds { get; set; } = [];
    }
}
