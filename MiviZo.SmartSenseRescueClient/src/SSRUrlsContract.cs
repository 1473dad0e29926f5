/*
 * Holds the two base URLs, one for video processing and one for tub analysis.
 */
namespace MiviZo.SmartSenseRescueClient
{
    public class SSRUrlsContract
    {
        public string VideoProcessorUrl { get; set; }
        public string TubAnalysisUrl { get; set; }
    }
}
