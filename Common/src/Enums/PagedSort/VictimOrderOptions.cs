/*
 * Sort fields for victim lists, implicitly numbered 0 (Number) through 7 (FoundAtDate).
 */
using Common.Attributes;

namespace Enums.PagedSort;

[GenerateClientEnum]
public enum VictimOrderOptions
{
    Number,
    TriageEnum,
    TransportTypeEnum,
    FoundAtMapAddress,
    GenderAgeEnum,
    TimelineLocationSymbolEnum,
    Destination,
    FoundAtDate
}
