/*
 * Measures wall-clock time between Start and Stop and writes it to the "logPerformance" NLog
 * logger, but only when the LogSelectedPerformance app setting parses as true. Each instance is
 * used once. Start captures a formatted message and the start time. A single Stop call then adds
 * optional extra text, picks a time unit and logs the result.
 */
using System;
using System.Configuration;
using NLog;

namespace Common.Logging
{
    public class PerfLogger
    {
        protected static Logger logger = null;
        protected string message;
        protected DateTime start;
        protected bool stopped;

        public static bool LogSelectedPerformance
        {
            get
            {
                // Read from app settings on every access; a missing or unparsable value counts as
                // false.
                if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["LogSelectedPerformance"]))
                {
                    bool logSelectedPerformance = false;
                    if (bool.TryParse(ConfigurationManager.AppSettings["LogSelectedPerformance"], out logSelectedPerformance))
                    {
                        return logSelectedPerformance;
                    }
                }
                return false;
            }
        }

        protected PerfLogger(string message)
        {
            this.message = message;
            start = DateTime.Now;
            stopped = false;
        }

        static PerfLogger()
        {
            logger = LogManager.GetLogger("logPerformance");
        }

        public static PerfLogger Start(string message, params object[] args)
        {
            // The message always goes through string.Format, so literal braces must be written as
            // {{ and }}.
            return new PerfLogger(string.Format(message, args));
        }

        public void Stop()
        {
            this.Stop(null);
        }

        public void Stop(string additionalMessage, params object[] args)
        {
            if (stopped)
                throw new ObjectDisposedException("Performance logger with message [\"" + message + "\"] has already stopped.");

            if (LogSelectedPerformance && logger != null)
            {
                TimeSpan duaration = DateTime.Now - start;
                if (!string.IsNullOrWhiteSpace(additionalMessage))
                {
                    additionalMessage = string.Format(additionalMessage, args);
                    message = message.Trim() + " " + additionalMessage.Trim();
                }

                // The unit depends on the duration: 90 s gives "1:30 (minutes)", exactly 60 s
                // gives "60.000 (seconds)" and 250 ms gives "250 (milliseconds)".
                if (duaration.TotalMinutes > 1)
                {
                    logger.Info($"{message}\nTime = {(int)Math.Floor(duaration.TotalMinutes)}:{duaration.Seconds:D2} (minutes)");
                }
                else if (duaration.TotalSeconds > 1)
                {
                    logger.Info($"{message}\nTime = {(int)Math.Floor(duaration.TotalSeconds)}.{duaration.Milliseconds:D3} (seconds)");
                }
                else
                {
                    logger.Info($"{message}\nTime = {(int)Math.Floor(duaration.TotalMilliseconds)} (milliseconds)");
                }
            }

            stopped = true;
        }
    }
}
