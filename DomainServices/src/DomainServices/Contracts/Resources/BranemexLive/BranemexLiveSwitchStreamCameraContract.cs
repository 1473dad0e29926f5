/*
 * Pairs an external id with a token for switching a stream camera.
 */
namespace DomainServices.Contracts.Resources.BranemexLive
{
    public class BranemexLiveSwitchStreamCameraContract
    {
        public string ExternalId { get; set; }
        public string Token { get; set; }     
    }
}
