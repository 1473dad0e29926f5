/*
 * Sort fields for material requests, where DateModified is zero, the default.
 */
using Common.Attributes;

namespace Enums.PagedSort;

[GenerateClientEnum]
public enum MaterialRequestOrderOptions
{
    DateModified,
    DateCreated
}
