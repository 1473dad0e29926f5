/*
 * Describes a license with its expiration, type, version, per-module levels and counts, client
 * data and a large set of boolean feature flags for agents, interfaces and modules. Computed
 * properties read this state and store nothing. IsValid checks the fields a usable license needs.
 * IsTrial and IsAllLevels match Type against fixed type lists, IsForPolice checks Organization,
 * and MacsLiveMapping mirrors LiveAgentMACS. Clone returns a shallow copy.
 */
using Licensing.Enums;
using Licensing.Interfaces;

namespace Licensing;

public class License : ISignableObject
{
    /// <summary>
    /// Nullable, and IsValid does not check it, so a license without a date can still be valid.
    /// </summary>
    public DateTime? ExpirationDate { get; set; }
    public LicenseTypeEnum? Type { get; set; }
    public bool IsInternal { get; set; }
    public bool EvbitsContract { get; set; }
    public string Version { get; set; }
    public string Hash { get; set; }
    public int? ScenarioCul { get; set; }
    public int? TrainerCul { get; set; }
    public int? GeomapCul { get; set; }
    public int? ObjectManagementCul { get; set; }
    public GeomapsLevelEnum? GeomapsLevel { get; set; }
    public ScenarioLevelEnum? ScenarioLevel { get; set; }
    public TrainerLevelEnum? TrainerLevel { get; set; }
    public MobileLevelEnum? MobileLevel { get; set; }
    /// <summary>
    /// Unlike the other level properties this one is not nullable, so it holds the enum's zero
    /// value when it is never set.
    /// </summary>
    public ObjectManagementLevelEnum ObjectManagementLevel { get; set; }
    public string ClientName { get; set; }
    public string ArcGisLicense { get; set; }
    public string Description { get; set; }
    public OrganizationEnum? Organization { get; set; }
    public int? Id { get; set; }

    /// Helpdesk Tools Licence (Raumhelligkeit, Sanitärstandorte, Route anzeigen, Empfehlung Sammelstelle)
    public bool HelpdeskTools { get; set; }

    /// <summary>
    ///     Trainingssimulator
    /// </summary>
    public bool TrainingSimulation { get; set; }

    /// <summary>
    ///     Schwerwettermodus
    ///
    ///     Ersetzt in v2.0 durch MultiMission
    /// </summary>
    [Obsolete("Ersetzt in v2.0 durch MultiMission")]
    public bool SevereWeatherMode { get; set; }

    /// <summary>
    ///     Kritische Lage 
    /// </summary>
    public bool CriticalIncidentSituation { get; set; }

    public bool CommSvcAgent { get; set; }
    public bool TelematicsAgent { get; set; }
    public bool MailSvcAgent { get; set; }
    public bool IprSvcAgent { get; set; }
    public bool SebAgent { get; set; }
    public bool TetraPei { get; set; }
    public bool Cobra { get; set; }
    public bool IxraDexLvS { get; set; }
    public bool Ignis { get; set; }
    public bool Divera { get; set; }
    public bool HELS { get; set; }
    public bool NIDA { get; set; }
    public bool EMID { get; set; }
    public bool KEZ { get; set; }
    public bool Eldis3 { get; set; }
    public bool Katsys { get; set; }
    public bool MAUXML { get; set; }

    public bool ApiRead { get; set; }
    public bool ApiAdd { get; set; }
    public bool ApiLogic { get; set; }
    /// <summary>
    /// Read-only alias that always returns LiveAgentMACS, so it cannot be set independently.
    /// </summary>
    public bool MacsLiveMapping => LiveAgentMACS;

    public string AdditionalData { get; set; }
    public string Timestamp { get; set; }
    public string Signature { get; set; }
    public string Information { get; set; }
    public ImportExportEnum? ImportExportMode { get; set; }

    /// New entries should all go into this field so we don't need to updated this class every time  
    public LicenseFeatures Features { get; set; }

    public bool IMBOS { get; set; }
    public bool RTMLardis { get; set; }
    public bool SepuraPEI { get; set; }
    public bool IxraDexCiS { get; set; }
    public bool SegItApi { get; set; }
    public bool CksCelios { get; set; }
    public bool MecomMoWaS { get; set; }
    public bool Ivena { get; set; }
    public bool Divi { get; set; }
    public bool Status3IT { get; set; }
    public bool MotorolaPEI { get; set; }
    public bool FiveG { get; set; }
    public bool AlarmMail { get; set; }
    public bool RescueTrack { get; set; }
    public bool ComBOX { get; set; }
    public bool DMEAlarm { get; set; }
    public bool ElsApi { get; set; }
    public bool FrequentisLiveX { get; set; }
    public bool FireApp { get; set; }
    public bool AlamoFe2 { get; set; }
    public bool ReichertTetra { get; set; }
    public Common.Enums.BranemexLiveLicenseLevelEnum BranemexLiveLicenseLevel { get; set; }
    public int? StreamLimit { get; set; }
    public bool LiveAgentVideoProxy { get; set; }
    public bool LiveAgentSSR { get; set; }
    public bool LiveAgentNETCO { get; set; }
    public bool LiveAgentMACS { get; set; }
    public bool LiveAgentHHLASky { get; set; }

    public bool Daltarix { get; set; }
    public bool Dji { get; set; }
    public bool HexagonOnCall { get; set; }
    public bool CxAware { get; set; }
    public bool EventLink { get; set; }
    public bool OTHGold { get; set; }
    public bool Magirus { get; set; }
    public bool Weber { get; set; }
    public bool Bosch { get; set; }
    public bool MPBOS { get; set; }
    public bool UCRI { get; set; }
    public bool VIDaL { get; set; }
    public bool ZFCloud { get; set; }
    public bool DRZ { get; set; }

    /// <summary>
    /// IsValid requires Type, Id, ScenarioLevel and GeomapsLevel to have values, and Signature,
    /// Information and Version to be non-empty. TrainerLevel, MobileLevel, ExpirationDate and every
    /// feature flag are ignored, so a license with no trainer level still passes.
    /// </summary>
    public bool IsValid => Type.HasValue && Id.HasValue &&
                           ScenarioLevel.HasValue && GeomapsLevel.HasValue &&
                           !string.IsNullOrEmpty(Signature) && !string.IsNullOrEmpty(Information) &&
                           !string.IsNullOrEmpty(Version);

    /// <summary>
    /// A null Organization compares unequal to POLICE, so an unset organization counts as not
    /// police.
    /// </summary>
    public bool IsForPolice => Organization == OrganizationEnum.POLICE;

    /// <summary>
    /// The elements are nullable so that Contains can take the nullable Type directly. A null Type
    /// matches neither list, so IsTrial and IsAllLevels are both false for it.
    /// </summary>
    private static LicenseTypeEnum?[] TrialTypes = { LicenseTypeEnum.Trial, LicenseTypeEnum.AllLevelsTrial };
    public bool IsTrial => TrialTypes.Contains(Type);

    /// <summary>
    /// AllLevelsTrial appears in this list and in TrialTypes, so a license of that type reports
    /// both IsTrial and IsAllLevels as true.
    /// </summary>
    private static LicenseTypeEnum?[] AllLevelsTypes = { LicenseTypeEnum.AllLevelsStandard, LicenseTypeEnum.AllLevelsTrial };
    public bool IsAllLevels => AllLevelsTypes.Contains(Type);

    public bool MultiMission { get; set; }
    public bool CrmTimeline { get; set; }
    public bool Cockpit { get; set; }
    public bool StationCockpit { get; set; }
    public bool Departments { get; set; }
    public bool OAuth { get; set; }
    public bool Logistic { get; set; }
    public bool Checklists { get; set; }
    public bool ChecklistsUnlimited { get; set; }

    public License Clone()
    {
        // MemberwiseClone copies each field bit for bit, so value-typed flags and levels are
        // independent in the copy. Members of reference type, such as Features, still point to the
        // same objects as the source.
        return (License)MemberwiseClone();
    }
}
