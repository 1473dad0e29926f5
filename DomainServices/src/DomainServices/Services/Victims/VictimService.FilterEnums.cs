/*
 * Adds two private enums to the partial VictimService class, visible only inside it:
 * FilterCategory with nine categories and FilterType with three types.
 */
using DomainServices.Interfaces.Victims;

namespace DomainServices.Services.Victims;

internal partial class VictimService : IVictimService
{
    private enum FilterCategory
    {
        Contamination,
        Decontamination,
        State,
        Transport,
        Position,
        TransportRequest,
        GenderAge,
        SectorName,
        TimeLineLocationSymbols,
    }

    private enum FilterType
    {
        Reset,
        CategoryFilter,
        CombinedFilter
    }
}
