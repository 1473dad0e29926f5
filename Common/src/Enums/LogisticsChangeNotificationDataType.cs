/*
 * Kind of logistics data carried by a change notification, implicitly numbered 0 to 6.
 */
using Common.Attributes;

namespace Enums;

[GenerateClientEnum]
public enum LogisticsChangeNotificationDataType
{
    MaterialRequest,
    MaterialOrder,
    PredefinedMaterial,
    Stock,
    MaterialRequestStats,
    MaterialOrderStats,
    OrganogramOrder
}
