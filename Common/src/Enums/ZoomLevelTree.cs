/*
 * Holds an up and a down zoom level plus a free-text field.
 */
namespace Common.Enums;

public class ZoomLevelTree
{
    public ZoomLevelsEnum zUp;
    public ZoomLevelsEnum zDown;
    public string extra;
    public ZoomLevelTree() { }
}
