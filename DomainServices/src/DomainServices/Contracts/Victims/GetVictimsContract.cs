/*
 * Flat row that describes one victim in a list: number and prefix, names, favourite flag, current
 * and previous triage, collection points, transport and doctor resources, locations, sector,
 * destination, treatment and the mission's details. Values are already strings, dates and enums,
 * and the enums shown as images are wrapped in EnumImageContract.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Victims;

public class GetVictimsContract
{
    public Guid Id { get; set; }

    /// <summary>
    /// The numeric part only; NumberPrefix is kept separately.
    /// </summary>
    public int Number { get; set; }

    public string NumberPrefix { get; set; }

    public bool IsFavourite { get; set; }
    
    public EnumImageContract<VictimTransportTypeEnum> TransportType { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string TriageModifiedByUser { get; set; }

    public DateTime TriageDate { get; set; }

    public DateTime FoundAtDate { get; set; }

    public VictimTriageEnum TriageEnum { get; set; }
    
    public string CollectionPointTriageName { get; set; }
    
    /// <summary>
    /// Nullable, so a row can carry no earlier triage, unlike TriageEnum, which always has a value.
    /// </summary>
    public VictimTriageEnum? PreviousTriageEnum { get; set; }
    
    public string PreviousCollectionPointTriageName { get; set; }
    
    public EnumImageContract<TimelineLocationSymbolEnum> TimelineLocationSymbol { get; set; }
    
    public EnumImageContract<VictimGenderAgeEnum> GenderAge { get; set; }
    
    public EnumImageContract<VictimAgeEnum> Age { get; set; }
    
    public EnumImageContract<GenderEnum> Gender { get; set; }
    
    public string CurrentMapAddress { get; set; }
    
    public string FoundAtMapAddress { get; set; }
    
    public string TransportResourceName { get; set; }
    
    public string DoctorResourceName { get; set; }
    
    public string PreviousTransportResourceName { get; set; }
    
    public string PreviousDoctorResourceName { get; set; }
    
    public string SectorName { get; set; }
    
    public Guid? SectorId { get; set; }
    
    public string Destination { get; set; }

    /// <summary>
    /// Nullable, so a row can lack a treatment state; TreatmentDate below is nullable for the same
    /// reason.
    /// </summary>
    public VictimTreatmenStateEnum? TreatmenStateEnum { get; set; }

    public bool IsIcuNeeded { get; set; }

    public string PreviousDestination { get; set; }

    public string Diagnose { get; set; }

    public DateTime? TreatmentDate { get; set; }

    public string RescueProtocolUrl { get; set; }

    /// <summary>
    /// All mission fields except IsParentMission are nullable, so a row can describe a victim
    /// without mission data.
    /// </summary>
    public Guid? MissionId { get; set; }

    public int? MissionYearId { get; set; }

    public DateTime? MissionStartDate { get; set; }

    public bool IsParentMission { get; set; }

    public string TelemetryId { get; set; }

    public string MissionDispatchNumber { get; set; }

    public bool IsTransportReady { get; set; }
}
