/*
 * Sort fields for external orders, where DateCreated is zero, the default.
 */
using Common.Attributes;

namespace Enums.PagedSort;

[GenerateClientEnum]
public enum ExternalOrderOrderOptions
{
    DateCreated,
    SupplierName
}
