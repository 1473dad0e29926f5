using DomainServices.Contracts.Resources.BranemexLive;

namespace DomainServices.Interfaces.Resources.BranemexLive;

/// <summary>
/// Klient do przełączania kamery w strumieniu BranemexLive.
/// </summary>
public interface IBranemexLiveApiSwitchCameraClient
{
    Task<bool> SwitchCamera(BranemexLiveSwitchStreamCameraContract contract);
}
