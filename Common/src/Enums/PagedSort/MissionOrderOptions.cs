/*
 * Sort fields for missions, implicitly numbered 0 (StartDate) through 5 (MissionCode).
 */
using Common.Attributes;

namespace Enums.PagedSort;

[GenerateClientEnum]
public enum MissionOrderOptions
{
    StartDate,
    YearId,
    Name,
    SiteAddress,
    CreateTime,
    MissionCode
}
