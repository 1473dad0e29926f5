/*
 * Holds the RGB and thermal stream values returned by the start call.
 */
namespace MiviZo.SmartSenseRescueClient
{
    public class StartProcessingRequestResponse
    {
        public string RgbStream { get; set; }
        public string ThermalStream { get; set; }
    }
}
