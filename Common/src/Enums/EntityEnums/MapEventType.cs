/*
 * Numbers map event kinds 1 to 8: the four element changes Add, Update, Remove and Move, then the
 * viewport, weather and stream events.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapEventType 
{
    Add = 1,
    Update = 2,
    Remove = 3,
    Move = 4,
    UpdateViewportParameters = 5,
    UpdateWeatherInfo = 6,
    ResetStream = 7,
    StreamTick = 8,
}
