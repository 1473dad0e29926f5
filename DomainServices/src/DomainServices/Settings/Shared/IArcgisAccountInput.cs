/*
 * Carries ArcGIS account credentials and a flag saying whether the password was changed.
 */
namespace DomainServices.Settings.Shared;

public interface IArcgisAccountInput
{
    string? ArcgisUserName { get; set; }
    string? ArcgisPassword { get; set; }
    bool IsArcgisPasswordChanged { get; set; }
}
