/*
 * Two enums: the four id kinds a device connection can refer to, numbered 1 to 4, and seven device
 * operations, numbered 1 to 7. Only the first carries GenerateClientEnum.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum ResourceDeviceConnectionType
    {
        ResourceId = 1,
        SingleMissionResourceId = 2,
        GroupingResourceId = 3,
        MissionResourceId = 4,
    }

    public enum ResourceDeviceOperationType
    {
        Add = 1,
        Remove = 2,
        SetResource = 3,
        SetSingleMissionResource = 4,
        SetGroupingResource = 5,
        ClearSingleMissionResource = 6,
        ClearGroupingResource = 7,
    }

}
