/*
 * Sort keys for material stock, either by name or by creation date.
 */
using Common.Attributes;

namespace Enums;

[GenerateClientEnum]
public enum MaterialStockOrderOptions
{
    Name,
    DateCreated
}
