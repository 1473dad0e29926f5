/*
 * Fourteen events: Start is 1 and the rest count up from it, so StartGpsHistory is 14 and
 * inserting a member renumbers every one after it.
 */
namespace Common.Enums.EntityEnums
{
    public enum HistoryEvent
    {
        Start = 1,
        Add,
        Remove,
        ZoomMove,
        Edit,
        PropertyChanged,
        ElementMove,
        RotationTransform,
        WeatherChanged,
        MapSwitch,
        MapLayerChange,
        BaseMapSwitch,
        HydrantsLayerChange,
        StartGpsHistory,
    }
}
