/*
 * Resolves the geometry service URL from an ArcGIS setting that may be null.
 */
using DomainServices.Settings.Shared;

namespace DomainServices.Contracts.Maps;

public class GetGeometryServiceSettingContract
{
    public GetGeometryServiceSettingContract(ArcgisSetting arcgisSetting)
    {
        // Is null when no setting is given, even though GeometryServiceUrl below then falls back
        // to the default URL.
        IsDefaultUrlUsed = arcgisSetting?.IsGeometryServiceDefault;

        GeometryServiceUrl = arcgisSetting is { IsGeometryServiceDefault: false }
            ? arcgisSetting.GeometryService
            : ArcgisSetting.DefaultGeometryServiceURL;
    }
    
    public string GeometryServiceUrl { get; set; }
    
    public bool? IsDefaultUrlUsed { get; set; }
}
