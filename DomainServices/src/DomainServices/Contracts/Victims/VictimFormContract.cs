/*
 * Bundles the option lists a victim form is filled from: value items, identifiable items for users
 * and resources, hospitals, sectors, enum choices with or without images, location hints and
 * triage counts. The constructor gives each IEnumerable list an empty collection and creates
 * TriageCounts. VictimGenderAgeEnums and the List-typed enum and hint properties stay null until
 * assigned.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Victims;

public class VictimFormContract
{
    public IEnumerable<ValueItemContract> NumberPrefixes { get; set; }

    public IEnumerable<IdentifiableValueItemContract> TriageCollectionPoints { get; set; }

    public IEnumerable<GetSectorsContract> Sectors { get; set; }

    public IEnumerable<ValueItemContract> ContaminationNames { get; set; }

    public IEnumerable<ValueItemContract> OtherObservations { get; set; }

    public IEnumerable<ValueItemContract> Diagnoses { get; set; }

    public IEnumerable<ValueItemContract> NationalityNames { get; set; }

    public IEnumerable<IdentifiableValueItemContract> AssignedUsers { get; set; }

    /// <summary>
    /// Declared nullable, yet the constructor sets it to an empty collection, so it is null only if
    /// a caller assigns null.
    /// </summary>
    public IEnumerable<VictimHospitalContract>? Hospitals { get; set; }

    public IEnumerable<IdentifiableValueItemContract> TransportResources { get; set; }

    public IEnumerable<IdentifiableValueItemContract> DoctorResources { get; set; }

    public IEnumerable<EnumContract<VictimBurnPercentageEnum>> BurnPercentages { get; set; }

    /// <summary>
    /// From here through LocationHints the properties are nullable and the constructor leaves them
    /// unset, so readers must expect null.
    /// </summary>
    public IEnumerable<EnumImageContract<VictimGenderAgeEnum>>? VictimGenderAgeEnums { get; set; }

    public List<EnumImageContract<TimelineLocationSymbolEnum>>? TimelineLocationSymbolEnums { get; set; }

    public List<EnumImageContract<VictimBodyPositionEnum>>? BodyPositions { get; set; }

    public List<EnumImageContract<VictimTransportTypeEnum>>? TransportTypes { get; set; }

    public List<EnumContract<VictimEyeResponseLevelEnum>>? EyeResponses { get; set; }

    public List<EnumContract<VictimVerbalResponseLevelEnum>>? VerbalResponses { get; set; }

    public List<EnumContract<VictimMotorReponseLevelEnum>>? MotorResponses { get; set; }

    public List<EnumImageContract<VictimSilhouetteTypeEnum>>? SilhouetteTypes { get; set; }

    public List<EnumImageContract<VictimPainLevelEnum>>? PainLevels { get; set; }

    public List<VictimLocationHint>? LocationHints { get; set; }

    public IEnumerable<ValueItemContract> CurrentMapAddresses { get; set; }

    public IEnumerable<ValueItemContract> FoundAtMapAddresses { get; set; }

    public VictimTriageCountsContract? TriageCounts { get; set; }

    /// <summary>
    /// Replaces null with an empty collection for each list it touches, so a form built without
    /// data still exposes empty lists.
    /// </summary>
    public VictimFormContract()
    {
        NumberPrefixes = [];
        TriageCollectionPoints = [];
        Sectors = [];
        ContaminationNames = [];
        OtherObservations = [];
        Diagnoses = [];
        NationalityNames = [];
        AssignedUsers = [];
        Hospitals = [];
        TransportResources = [];
        DoctorResources = [];
        CurrentMapAddresses = [];
        FoundAtMapAddresses = [];
        // A new default counts object is created, so a fresh form has TriageCounts even before any
        // counts are known.
        TriageCounts = new VictimTriageCountsContract();
    }
}
