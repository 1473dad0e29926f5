/*
 * Single sort field for material orders, without the GenerateClientEnum attribute.
 */
namespace Enums.PagedSort;

public enum MaterialOrderOrderOptions
{
    DateModified
}
