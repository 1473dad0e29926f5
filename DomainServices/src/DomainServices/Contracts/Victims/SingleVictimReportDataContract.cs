/*
 * Data for a report on one victim: prefixed number, triage with its location and date, gender,
 * child and urgency flags, sector, transport resource and destination, found and actual locations
 * with a symbol, names and birth date.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Victims;

public class SingleVictimReportDataContract
{
    public string NumberPrefix { get; set; }

    public int Number { get; set; }

    public string TriageLocation { get; set; }

    /// <summary>
    /// Enum values are wrapped in EnumContract instead of being exposed as raw enums.
    /// </summary>
    public EnumContract<VictimTriageEnum> Triage { get; set; }

    public DateTime TriageDate { get; set; }

    public EnumContract<GenderEnum> Gender { get; set; }

    public bool IsChild { get; set; }

    public bool IsTransportUrgent { get; set; }

    public string SectorName { get; set; }

    public string TransportResource { get; set; }

    public string TransportDestination { get; set; }

    public string FoundLocation { get; set; }

    public string ActualLocation { get; set; }

    public EnumContract<TimelineLocationSymbolEnum> LocationSymbol { get; set; }

    public string LastName { get; set; }

    public string FirstName { get; set; }

    /// <summary>
    /// Nullable, so an unknown birth date is allowed.
    /// </summary>
    public DateTime? DateOfBirth { get; set; }
}
