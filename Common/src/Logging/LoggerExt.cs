/*
 * Extends the logger with a helper that builds exception details through ExceptionHelper and
 * appends a line with the currently available physical memory.
 */
using System;
using Common.Exceptions;
using Common.Extensions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using NLog;
using NLog.Extensions.Logging;
using NLog.Web;
using Environment = System.Environment;

namespace Common.Logging
{
    public static class LoggerExt
    {
        public static string BuildExceptionMessage(this ILogger logger, Exception x, string additionalMessage = "", bool displayForUser = false)
        {
            var message = ExceptionHelper.BuildExceptionDetailsMessage(x, additionalMessage, displayForUser);
            // Memory is read when the message is built, so it shows the state at the moment the
            // exception is logged.
            return message + Environment.NewLine + "Available physical memory: " + SystemInfoHelper.AvailableMemory;
        }
    }
}
