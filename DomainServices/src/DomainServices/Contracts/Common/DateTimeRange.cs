namespace DomainServices.Contracts.Common;

/// <summary>
/// frontend contrakt pro range Datumu
/// frontend neni kompabilní s DateTimeRangeContract protoze se v nem používají Dates bez času
/// </summary>
public class DateTimeRange
{

    /// <summary>
    /// Začátek intervalu vč.
    /// </summary>
    public DateTime? Start { get; set; }

    /// <summary>
    /// Konec intervalu vč.
    /// </summary>
    public DateTime? End { get; set; }

    /// <summary>
    /// Zda kontrakt je prázdní, tz hodnoty Start i End jsou null
    /// </summary>
    public bool IsEmpty => !Start.HasValue && !End.HasValue;
}
