/*
 * Defines four streaming modes, 1 to 4. Since no member is 0, an unset value matches none of them.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapStreamingMode
{
    Disabled = 1,
    LiveStreaming = 2,
    ManualRefresh = 3,
    Child = 4
}
