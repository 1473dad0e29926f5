/*
 * Carries ArcGIS settings entered in the form, with the same fields ArcgisFormContract shows plus
 * the secret inputs. Password comes with PasswordSalt and a PasswordChanged flag, and AppId comes
 * with AppIdChanged. It has no option lists, no existence flags and no logic of its own.
 */
using Common.Enums;

namespace DomainServices.Contracts.Administration.ArcGis;

public class ArcgisInputContract
{
    public bool IsArcgisLicense { get; set; }
    public bool IsStatus { get; set; }
    public string ArcgisLicense { get; set; }
    public ZoomLevelsEnum ZoomLevelUp { get; set; }
    public ZoomLevelsEnum ZoomLevelDown { get; set; }
    public bool IsArgGisLicense { get; set; }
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
    /// <summary>
    /// Password, PasswordSalt and PasswordChanged are independent properties, and nothing here sets
    /// one from another.
    /// </summary>
    public string Password { get; set; }
    public string PasswordSalt { get; set; }
    public string StatusUrl { get; set; }
    public bool PasswordChanged { get; set; }
    public bool AppIdChanged { get; set; }
    public string TokenServicePath { get; set; }
    public ArcGISAuthenticationTypeEnum ArcGISAuthenticationType { get; set; }
    public ArcGISConnectionTargetEnum AuthenticationTarget { get; set; }
    public int RequestTimeoutInSeconds { get; set; }
}
