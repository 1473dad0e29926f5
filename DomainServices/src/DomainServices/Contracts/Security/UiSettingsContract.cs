/*
 * Holds one UI setting: whether the client starts in full screen.
 */
namespace DomainServices.Contracts.Security;

public class UiSettingsContract
{
    public bool StartInFullScreen { get; set; }
}
