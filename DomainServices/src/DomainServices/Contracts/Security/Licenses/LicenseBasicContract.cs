/*
 * Copies a licence's settings into a read-only, JSON-serializable contract, together with a
 * validity flag supplied by the caller. The constructor is the only writer, because every property
 * has a private setter. The [JsonProperty] attributes let Json.NET use those private setters when
 * reading the contract back. Nullable enum values on the licence are wrapped in EnumContract
 * instances, while plain flags, counts and strings are copied as they are.
 */
using Licensing;
using Licensing.Enums;
using Newtonsoft.Json;

namespace DomainServices.Contracts.Security.Licenses;

public class LicenseBasicContract
{
    /// <summary>
    /// With a null licence every property except IsValid keeps its default: the enum contracts and
    /// Features stay null and the flags stay false. IsValid is set in both cases.
    /// </summary>
    public LicenseBasicContract(License license, bool isValid)
    {
        if (license != null)
        {
            ExpirationDate = license.ExpirationDate;
            // Each optional level becomes null when the licence leaves it unset. For example, a
            // licence without an organization yields Organization == null, not a contract wrapped
            // around a default enum value.
            Organization = license.Organization.HasValue ? new global::Common.Enums.EnumContract<OrganizationEnum>(license.Organization.Value) : null;
            Type = license.Type.HasValue ? new global::Common.Enums.EnumContract<LicenseTypeEnum>(license.Type.Value) : null;
            GeomapsLevel = license.GeomapsLevel.HasValue ? new global::Common.Enums.EnumContract<GeomapsLevelEnum>(license.GeomapsLevel.Value) : null;
            ScenarioLevel = license.ScenarioLevel.HasValue ? new global::Common.Enums.EnumContract<ScenarioLevelEnum>(license.ScenarioLevel.Value) : null;
            // ObjectManagementLevel is wrapped unconditionally, so it is never null when a licence
            // is given.
            ObjectManagementLevel = new global::Common.Enums.EnumContract<ObjectManagementLevelEnum>(license.ObjectManagementLevel);
            // Falls back to an empty LicenseFeatures, so a contract built from a real licence
            // never exposes null features.
            Features = license?.Features ?? new LicenseFeatures();
            IsForPolice = license.IsForPolice;
            IsAllLevels = license.IsAllLevels;
            IsTrial = license.IsTrial;
            IsInternal = license.IsInternal;
            SevereWeatherMode = license.SevereWeatherMode;
            EvbitsContract = license.EvbitsContract;
            Version = license.Version;
            ClientName = license.ClientName;
            GeomapCul = license.GeomapCul;
            ScenarioCul = license.ScenarioCul;
            ObjectManagementCul = license.ObjectManagementCul;
            MacsLiveMapping = license.MacsLiveMapping;
            NIDA = license.NIDA;
            IxraDexLvS = license.IxraDexLvS;
            Ignis = license.Ignis;
            Ivena = license.Ivena;
            Daltarix = license.Daltarix;
            Dji = license.Dji;
            IprSvcAgent = license.IprSvcAgent;
            CriticalIncidentSituation = license.CriticalIncidentSituation;
            // The sync flag is taken from the licence's CommSvcAgent value under a different name.
            IsSyncEnabled = license.CommSvcAgent;
        }

        IsValid = isValid;
    }

    [JsonProperty]
    public DateTime? ExpirationDate { get; private set; }

    [JsonProperty]
    public bool IsValid { get; private set; }

    [JsonProperty]
    public bool? SevereWeatherMode { get; private set; }

    [JsonProperty]
    public bool? EvbitsContract { get; private set; }

    [JsonProperty]
    public string Version { get; private set; }

    [JsonProperty]
    public string ClientName { get; private set; }

    [JsonProperty]
    public bool IsForPolice { get; private set; }

    [JsonProperty]
    public bool IsAllLevels { get; private set; }

    [JsonProperty]
    public bool IsTrial { get; private set; }

    [JsonProperty]
    public LicenseFeatures Features { get; private set; }

    [JsonProperty]
    public global::Common.Enums.EnumContract<OrganizationEnum> Organization { get; private set; }

    [JsonProperty]
    public global::Common.Enums.EnumContract<LicenseTypeEnum> Type { get; private set; }

    [JsonProperty]
    public global::Common.Enums.EnumContract<GeomapsLevelEnum> GeomapsLevel { get; private set; }

    [JsonProperty]
    public global::Common.Enums.EnumContract<ScenarioLevelEnum> ScenarioLevel { get; private set; }

    [JsonProperty]
    public global::Common.Enums.EnumContract<ObjectManagementLevelEnum> ObjectManagementLevel { get; private set; }

    [JsonProperty]
    public int? GeomapCul { get; private set; }

    [JsonProperty]
    public int? ScenarioCul { get; private set; }

    [JsonProperty]
    public int? ObjectManagementCul { get; private set; }

    [JsonProperty]
    public bool MacsLiveMapping { get; private set; }

    /// <summary>
    /// Without [JsonProperty], Json.NET still writes this value but does not set it through the
    /// private setter when deserializing.
    /// </summary>
    public bool IsSyncEnabled { get; private set; }

    [JsonProperty]
    public bool NIDA { get; private set; }

    [JsonProperty]
    public bool IxraDexLvS { get; private set; }

    [JsonProperty]
    public bool Ignis { get; private set; }

    [JsonProperty]
    public bool Ivena { get; private set; }

    [JsonProperty]
    public bool IsInternal { get; private set; }

    [JsonProperty]
    public bool Dji { get; private set; }

    [JsonProperty]
    public bool Daltarix { get; private set; }

    [JsonProperty]
    public bool IprSvcAgent { get; private set; }

    [JsonProperty]
    public bool CriticalIncidentSituation { get; private set; }
}
