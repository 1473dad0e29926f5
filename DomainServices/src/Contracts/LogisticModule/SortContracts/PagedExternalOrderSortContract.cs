/*
 * Paged, sorted query for external orders that adds no fields to its base.
 */
using Contracts.Material;
using Enums.PagedSort;

namespace Contracts.LogisticModule.SortContracts
{
    public class PagedExternalOrderSortContract : PagedSortContract<ExternalOrderOrderOptions>
    {
    }
}
