/*
 * Seventeen element kinds: Ellipse is 1 and each later member takes the next integer, so Damage is
 * 17 and inserting a member shifts every value after it.
 */
namespace Common.Enums.EntityEnums
{
    public enum HistoryElementType
    {
        Ellipse = 1,
        Polygon,
        Rectangle,
        Line,
        Pen,
        Group,
        Arrow,
        Dist,
        Text,
        Weather,
        MapSwitch,
        Marker,
        Organogram,
        Resource,
        Victim,
        BaseMapSwitch,
        Damage,
    }
}
