namespace DomainServices.Contracts.Security.Licenses;

/// <summary>
/// Whether every geomap concurrent-use slot is taken, and the limit. A null limit means none is
/// set.
/// </summary>
public class LicenseGeomapCulValidationResultContract
{
    public bool IsCulEntirelyUsed { get; set; }

    public int? Cul { get; set; }
}
