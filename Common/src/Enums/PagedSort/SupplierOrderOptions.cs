/*
 * Sort fields for suppliers, where Name is zero, the default value.
 */
using Common.Attributes;

namespace Enums.PagedSort;

[GenerateClientEnum]
public enum SupplierOrderOptions
{
    Name,
    DateCreated
}
