/*
 * Sort field for material inventory, where Name is the only member.
 */
using Common.Attributes;

namespace Enums.PagedSort;

[GenerateClientEnum]
public enum MaterialInventoryOrderOptions
{
    Name,
}
