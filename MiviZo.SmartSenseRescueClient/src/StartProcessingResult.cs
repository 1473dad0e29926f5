/*
 * Adds a success flag and error text to the stream values returned from start.
 */
namespace MiviZo.SmartSenseRescueClient
{
    public class StartProcessingResult : StartProcessingRequestResponse
    {
        public bool Success { get; set; }
        /// <summary>
        /// The internal setter lets only this assembly fill in the error text.
        /// </summary>
        public string ErrorMessage { get; internal set; }
    }
}
