/*
 * Builds a form view of an OGC server setting, copying its URL, server type, zoom levels, user
 * name, workspace, basemap and gridset defaults.
 */
using Common.Enums;
using DomainServices.Settings.Shared;

namespace DomainServices.Contracts.Administration.GeoPortal;

public class GeoPortalFormContract
{
    public GeoPortalFormContract(OGCServerSetting ogcServerSetting)
    {
        ServerUrl = ogcServerSetting.ServerUrl;
        ServerType = ogcServerSetting.ServerType;
        ZoomLevelUp = ogcServerSetting.ZoomLevelUp;
        ZoomLevelDown = ogcServerSetting.ZoomLevelDown;
        UserName = ogcServerSetting.UserName;
        // The password itself is never copied. The form only learns whether one is stored, so a
        // null or empty password gives false.
        PasswordExists = !string.IsNullOrEmpty(ogcServerSetting.Password);
        DefaultWorkspace = ogcServerSetting.DefaultWorkspace;
        DefaultBasemap = ogcServerSetting.DefaultBasemap;
        DefaultGridset = ogcServerSetting.DefaultGridset;
    }

    public string? ServerUrl { get; set; }
    public string? ServerType { get; set; }
    public ZoomLevelsEnum ZoomLevelUp { get; set; }
    public ZoomLevelsEnum ZoomLevelDown { get; set; }
    public string? UserName { get; set; }
    public bool PasswordExists { get; set; }
    public string? DefaultWorkspace { get; set; }
    public string? DefaultBasemap { get; set; }
    public string? DefaultGridset { get; set; }
}
