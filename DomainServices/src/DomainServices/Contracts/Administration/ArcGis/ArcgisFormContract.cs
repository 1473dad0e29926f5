/*
 * Builds the form view of stored ArcGIS settings by copying plain values from ArcgisSetting and
 * adding the option lists for the zoom level and authentication type selectors. The only
 * constructor takes an ArcgisSetting, so every instance starts from stored settings. Secret values
 * are not copied: the password and the app id are reduced to PasswordExists and AppIdExists flags.
 * The separate ArcgisInputContract carries Password, PasswordSalt and the changed flags.
 */
using Common;
using Common.Enums;
using DomainServices.Settings.Shared;

namespace DomainServices.Contracts.Administration.ArcGis;

public class ArcgisFormContract
{
    public bool IsArcgisLicense { get; set; }
    public bool IsStatus { get; set; }
    public string ArcgisLicense { get; set; }
    public ZoomLevelsEnum ZoomLevelUp { get; set; }
    public ZoomLevelsEnum ZoomLevelDown { get; set; }
    public string AppId { get; set; }
    public string Demographics { get; set; }
    public bool IsMinimap { get; set; }
    public string UserName { get; set; }
    public bool IsLocatorDefault { get; set; }
    public bool? IsGeometryServiceDefault { get; set; }
    public bool IsLocatorOnLine { get; set; }
    public bool IsLocatorFromFile { get; set; }
    public string Geo { get; set; }
    public string GeometryService { get; set; }
    public string LocatorFromFilePath { get; set; }
    public string LocatorDefaultCity { get; set; }
    public string SelectedLayers { get; set; }
    public string SelectedLayouts { get; set; }
    public string PortalPath { get; set; }
    public string TokenServicePath { get; set; }
    public string StatusUrl { get; set; }
    public List<EnumContract<ZoomLevelsEnum>> ZoomLevels { get; set; }
    public bool PasswordExists { get; set; }
    public bool AppIdExists { get; set; }
    public List<EnumContract<ArcGISAuthenticationTypeEnum>> ArcGISAuthenticationTypes { get; set; }
    public ArcGISAuthenticationTypeEnum ArcGISAuthenticationType { get; set; }
    public ArcGISConnectionTargetEnum AuthenticationTarget { get; set; }
    public int RequestTimeoutInSeconds { get; set; }

    /// <summary>
    /// arcgisSettings must not be null, because every member is read from it directly.
    /// </summary>
    public ArcgisFormContract(ArcgisSetting arcgisSettings)
    {
        IsArcgisLicense = arcgisSettings.IsArcgisLicense;
        IsStatus = arcgisSettings.IsStatus;
        ArcgisLicense = arcgisSettings.ArcgisLicense;
        ZoomLevelUp = arcgisSettings.ZoomLevelUp;
        ZoomLevelDown = arcgisSettings.ZoomLevelDown;
        Demographics = arcgisSettings.Demographics;
        IsMinimap = arcgisSettings.IsMinimap;
        UserName = arcgisSettings.UserName;
        IsLocatorDefault = arcgisSettings.IsLocatorDefault;
        IsGeometryServiceDefault = arcgisSettings.IsGeometryServiceDefault;
        IsLocatorFromFile = arcgisSettings.IsLocatorFromFile;
        IsLocatorOnLine = arcgisSettings.IsLocatorOnLine;
        Geo = arcgisSettings.Geo;
        GeometryService = arcgisSettings.GeometryService;
        LocatorFromFilePath = arcgisSettings.LocatorFromFilePath;
        LocatorDefaultCity = arcgisSettings.LocatorDefaultCity;
        SelectedLayers = arcgisSettings.SelectedLayers;
        SelectedLayouts = arcgisSettings.SelectedLayouts;
        PortalPath = arcgisSettings.PortalPath;
        StatusUrl = arcgisSettings.StatusUrl;
        // Both option lists are built from the enum types rather than from arcgisSettings, so they
        // are the same for every stored setting.
        ZoomLevels = EnumHelper.GetEnumContractList<ZoomLevelsEnum>();
        // Only presence is reported here: a null or empty password gives false, and any other
        // value gives true, without copying the password.
        PasswordExists = !string.IsNullOrEmpty(arcgisSettings.Password);
        ArcGISAuthenticationTypes = EnumHelper.GetEnumContractList<ArcGISAuthenticationTypeEnum>();
        ArcGISAuthenticationType = arcgisSettings.ArcGISAuthenticationType;
        TokenServicePath = arcgisSettings.TokenServicePath;
        AuthenticationTarget = arcgisSettings.AuthenticationTarget;
        // The app id gets the same presence check, and AppId itself is not assigned by this
        // constructor.
        AppIdExists = !string.IsNullOrEmpty(arcgisSettings.AppIdValue);
        // A stored null timeout becomes 15 seconds, while a stored 30 stays 30.
        RequestTimeoutInSeconds = arcgisSettings.RequestTimeoutInSeconds ?? 15;
    }
}
