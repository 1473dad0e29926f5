/*
 * Sort field for predefined materials, with Name as the only member.
 */
using Common.Attributes;

namespace Enums;

[GenerateClientEnum]
public enum PredefinedMaterialOrderOptions
{

    Name
}
