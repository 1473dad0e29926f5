/*
 * Carries the OGC server fields posted from the geo portal form, including user name, password,
 * salt and a flag telling whether the password changed.
 */
using Common.Enums;

namespace DomainServices.Contracts.Administration.GeoPortal;

public class GeoPortalInputContract
{
    public string? ServerUrl { get; set; }
    public string ServerType { get; set; }
    public ZoomLevelsEnum ZoomLevelUp { get; set; }
    public ZoomLevelsEnum ZoomLevelDown { get; set; }
    public string? UserName { get; set; }
    public string? Password { get; set; }
    public string? PasswordSalt { get; set; }
    public bool PasswordChanged { get; set; }
    public string? DefaultWorkspace { get; set; }
    public string? DefaultBasemap { get; set; }
    public string? DefaultGridset { get; set; }
}
