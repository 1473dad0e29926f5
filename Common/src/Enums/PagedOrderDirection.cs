/*
 * Sort direction for paged queries, where Ascending is zero and so the default.
 */
using Common.Attributes;

namespace Enums;

[GenerateClientEnum]
public enum PagedOrderDirection
{
    Ascending,
    Descending
}
