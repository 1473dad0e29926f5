using DevExpress.XtraReports.Web.ClientControls;

using Common.Logging;

namespace Services.Reports.Internal
{
    /// <summary>
    /// ReportLoggerService
    /// </summary>
    public class ReportLoggerService : LoggerService
    {
        /// <summary>
        /// Receives DevExpress reporting log events and writes them to the application logger.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logger"></param>
        public ReportLoggerService(ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Info
        /// </summary>
        /// <param name="message"></param>
        public override void Info(string message)
        {
            // The local time stamp is put into the text itself, independent of any the logger
            // adds.
            logger.Info($"[{DateTime.Now}]: Info: '{message}'.");
        }

        /// <summary>
        /// Error
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="message"></param>
        public override void Error(Exception exception, string message)
        {
            // The full exception, stack trace included, goes after a line break so the message
            // stays on the first line.
            logger.Error($"[{DateTime.Now}]: Exception occured. Message: '{message}'. Exception Details:\r\n{exception}");
        }
    }
}
