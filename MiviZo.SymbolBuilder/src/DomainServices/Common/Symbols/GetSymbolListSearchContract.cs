/*
 * Search, ordering and paging input for a symbol list; OrderDirection starts at its enum default,
 * and Skip and Take carry no range checks here.
 */
using Enums;

namespace DomainServices.Common.Symbols;

public class GetSymbolListSearchContract
{
    public PagedOrderDirection OrderDirection { get; set; } = default;
    public string? OrderBy { get; set; }
    public string? SearchText { get; set; }
    public bool IncludeDeleted { get; set; }
    public int Skip { get; set; }
    public int Take { get; set; }
}
