/*
 * Paged, sorted predefined material query with an IncludeDeleted flag, false by default, and an
 * optional ExcludeUsedByLandmark id.
 */
using Contracts.Material;
using Enums;
using Enums.PagedSort;
using System;

namespace Contracts.LogisticModule.SortContracts
{
    public class PagedPredefinedMaterialSortContract : PagedSortContract<PredefinedMaterialOrderOptions>
    {
        public bool IncludeDeleted { get; set; } = false;

        public Guid? ExcludeUsedByLandmark { get; set; }
    }
}
