/*
 * Paged, sorted supplier query that adds no fields to its base.
 */
using Contracts.Material;
using Enums.PagedSort;

namespace Contracts.LogisticModule.SortContracts
{
    public class PagedSupplierSortContract : PagedSortContract<SupplierOrderOptions>
    {
    }
}
