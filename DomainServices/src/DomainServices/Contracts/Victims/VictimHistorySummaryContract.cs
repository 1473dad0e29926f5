/*
 * Summarises one victim's history, keyed by VictimId: the user named for the triage change, the
 * previous triage, collection point, resources and destination, and when the victim was found.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Victims;

public class VictimHistorySummaryContract
{
    public Guid VictimId { get; set; }
    public string? TriageModifiedByUser { get; set; }
    public VictimTriageEnum? PreviousTriageEnum { get; set; }
    public string? PreviousCollectionPointTriageName { get; set; }
    public string? PreviousTransportResourceName { get; set; }
    public string? PreviousDoctorResourceName { get; set; }
    public string? PreviousDestination { get; set; }
    public DateTime? FoundAtDate { get; set; }
}
