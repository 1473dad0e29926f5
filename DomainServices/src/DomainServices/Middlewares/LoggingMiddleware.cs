/*
 * Records HTTP requests passing through the ASP.NET Core pipeline. Before calling the next
 * delegate it captures the request body and, for authenticated users, a user summary. It then
 * times the rest of the pipeline and, in a finally block, reads the per-request LoggingSettings
 * and the response body and writes one log entry. Exclusion lists, the response size limit and the
 * response masking flag are read once in the constructor from the "Logging" configuration section
 * and shared by all requests. The listed synchronization endpoints skip body capture, user info
 * and logging.
 */
using Common;
using Common.Extensions;
using Common.Logging;
using DomainServices.Settings.AppSettings;
using Microsoft.AspNetCore.Http;
using Common.Attributes.UserSessions;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Configuration;
using System.Diagnostics;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Common.Exceptions;
using System.Text.Json;

namespace DomainServices.Middlewares
{
    public class LoggingMiddleware
    {
        private readonly RequestDelegate next;
        /// <summary>
        /// Path prefixes read from "Logging:PathsExcludedFromRequestLogging". A request whose path
        /// starts with one of them, segment by segment, is not logged at all.
        /// </summary>
        private readonly IList<PathString> pathsExcludedFromRequestLogging;
        /// <summary>
        /// Path prefixes read from "Logging:PathsExcludedFromResponseLogging". Matching requests
        /// are still logged, but with an empty response body.
        /// </summary>
        private readonly IList<PathString> pathsExcludedFromResponeLogging;
        /// <summary>
        /// Response size cap in kilobytes. A value of 0, which is also what a missing key gives,
        /// turns truncation off.
        /// </summary>
        private readonly int responseLoggingLimitInKB;
        private readonly ILoggedUserInfoProvider loggedUserInfoProvider;
        private bool obfuscateResponse;
        /// <summary>
        /// Prefixes that send a log entry to logger.ApiRequest instead of logger.Request. They
        /// match by segments, so "/api/v1/x" matches but "/api/v10" does not.
        /// </summary>
        private readonly string[] ExternalApiPath = ["/api/v1", "/api/v2"];

        private const string optionsMethodName = "OPTIONS";
        private const string pathItemsSeparator = ";";
        private const string loggingConfigKey = "Logging";
        private const string pathsExcludedFromRequestLoggingKey = "PathsExcludedFromRequestLogging";
        private const string pathsExcludedFromResponseLoggingKey = "PathsExcludedFromResponseLogging";
        private const string pathsResponseLoggingLimitInKBKey = "ResponseLoggingLimitInKB";
        private const string obfuscateResponseKey = "ObfuscateResponse";
        private const string logApiRequestsKey = "LogApiRequests";
        private const string logApiRequestsToDbKey = "LogApiRequestsToDb";

        /// <summary>
        /// Holds the body as it will be logged, plus its size in kilobytes before and after
        /// truncation; both sizes go to the logger.
        /// </summary>
        private class ResponseTruncateResult
        {
            public string TruncatedBody { get; set; }
            public int ResponseBodySize { get; set; }
            public int ResponseBodySizeAfterTrunacte { get; set; }
        }

        public LoggingMiddleware(RequestDelegate next, IConfiguration configuration, ILoggedUserInfoProvider loggedUserService)
        {
            this.next = next;
            loggedUserInfoProvider = loggedUserService;
            pathsExcludedFromRequestLogging = ReadPathsConfiguration(configurationKey: $"{loggingConfigKey}:{pathsExcludedFromRequestLoggingKey}", configuration);
            pathsExcludedFromResponeLogging = ReadPathsConfiguration(configurationKey: $"{loggingConfigKey}:{pathsExcludedFromResponseLoggingKey}", configuration);
            responseLoggingLimitInKB = ReadResponseLoggingLimit($"{loggingConfigKey}:{pathsResponseLoggingLimitInKBKey}", configuration);
            obfuscateResponse = configuration.GetValue($"{loggingConfigKey}:{obfuscateResponseKey}", false);
        }

        /// <summary>
        /// Any error during logging is caught and logged; errors from the rest of the pipeline are
        /// logged and then rethrown.
        /// </summary>
        public async Task InvokeAsync(HttpContext context, ILogger logger, IAppSettingsProvider appSettingsProvider)
        {
            // Set only when the downstream pipeline throws. The outer catch uses it to rethrow
            // pipeline failures while swallowing failures in the logging itself.
            var nextFailed = false;
            try
            {
                var requestBody = string.Empty;

                //Is it an endpoint from sync
                var isEndpointFromSynchronization = context.Request.Path.HasValue && SyncEndpoints().Contains(context.Request.Path.Value);

                // OPTIONS requests, sync endpoints, unauthenticated users and endpoints marked
                // with DisableUserLoggingAttribute get an empty string without calling the
                // provider.
                var userInfo = ShouldLogUserInfo(context, isEndpointFromSynchronization)
                    ? LogUserInfo(await loggedUserInfoProvider.GetLoggedUserInfo())
                    : string.Empty;

                if (!isEndpointFromSynchronization)
                {
                    if (context.Request.HasFormContentType)
                    {
                        // Form bodies are logged as one "key => value" line per field.
                        requestBody = string.Join(Environment.NewLine, context.Request.Form.Select(p => $"{p.Key} => {p.Value}"));
                    }
                    else
                    {
                        // Buffering makes the body stream re-readable, so the endpoint can still
                        // read the body after it is captured here.
                        context.Request.EnableBuffering();
                        requestBody = await context.Request.Body.ReadAsStringAndRewindAsync();
                    }
                }

                var requestWatch = new Stopwatch();

                try
                {
                    requestWatch.Start();
                    await next(context);
                    requestWatch.Stop();
                }
                catch
                {
                    nextFailed = true;
                    throw;
                }
                finally
                {
                    //Get settings
                    var settings = await appSettingsProvider.GetValueAsync(x => x.LoggingSettings);

                    // This runs in finally, so a request whose pipeline threw is still logged.
                    // Settings are fetched per request, not cached like the constructor values.
                    var currentPath = context.Request.Path;

                    if (ShouldLogRequest(isEndpointFromSynchronization, currentPath, settings))
                    {
                        var responseWithBody = string.Empty;

                        // For excluded paths the response body stays an empty string.
                        if (!pathsExcludedFromResponeLogging.Any(x => currentPath.StartsWithSegments(x)))
                        {
                            responseWithBody = await context.Response.Body.ReadAsStringAndRewindAsync();
                        }

                        LogRequestAndResponse(logger, context.Request, requestWatch, currentPath, responseWithBody, requestBody, userInfo);
                    }
                }
            }
            catch (Exception exception)
            {
                // A failure in logging alone is logged and swallowed, so it does not reach the
                // caller.
                logger.Error(exception, "Error trying to log HTTP request.");
                if (nextFailed)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// All four conditions must hold: logging is not globally disabled, the path has at least
        /// two '/' ("/api/orders" passes, "/favicon.ico" does not), no request exclusion prefix
        /// matches, and the path is not a sync endpoint.
        /// </summary>
        private bool ShouldLogRequest(bool isEndpointFromSynchronization, PathString currentPath, LoggingSettings loggingSettings) =>
            !loggingSettings.AllRequestLoggingDisabled
            && currentPath.Value.Count(p => p.Equals('/')) >= 2
            && !pathsExcludedFromRequestLogging.Any(x => currentPath.StartsWithSegments(x))
            && !isEndpointFromSynchronization;

        private bool IsApiRequest(PathString currentPath) =>
            ExternalApiPath.Any(x => currentPath.StartsWithSegments(x));

        /// <summary>
        /// With no matched endpoint the metadata lookup gives null, so user info is still logged
        /// for such authenticated requests.
        /// </summary>
        private bool ShouldLogUserInfo(HttpContext httpContext, bool isEndpointFromSynchronization)
        {
            var isOptionsMethod = httpContext.Request.Method == optionsMethodName;
            var isUserAuthenticated = httpContext.User.Identity.IsCx5Authenticated();
            var isUserLoggingDisabled = httpContext.GetEndpoint()?.Metadata?.GetMetadata<DisableUserLoggingAttribute>() != null;

            return !isOptionsMethod && !isEndpointFromSynchronization && isUserAuthenticated && !isUserLoggingDisabled;
        }

        /// <summary>
        /// With a limit of 64, a body measured over 64 KB is cut to its first 64 * 1024 / 2 = 32768
        /// characters, counting two bytes per char. The size is measured again after the cut.
        /// </summary>
        private ResponseTruncateResult TruncateResponseBody(string body)
        {
            //calculate response body size before potential trim operation, and also after trim (which can happen due to LoggingSettings)
            var responseBodySize = StringHelper.GetStringSizeInKilobytes(body);
            if (responseLoggingLimitInKB != 0 && responseBodySize > responseLoggingLimitInKB)
            {
                //Trim operation, limit written to file log
                body = body.Substring(0, responseLoggingLimitInKB * 1024 / 2); //half of limit because 1 char = 2 bytes
            }
            var responseBodySizeAfterTrunacte = StringHelper.GetStringSizeInKilobytes(body);

            return new ResponseTruncateResult
            {
                TruncatedBody = body,
                ResponseBodySize = responseBodySize,
                ResponseBodySizeAfterTrunacte = responseBodySizeAfterTrunacte
            };
        }

        private void LogRequestAndResponse(ILogger logger, HttpRequest request, Stopwatch responseWatch, string currentPath, string responseBody, string requestBody, string userInfo)
        {
            var responseBodyTruncateResult = TruncateResponseBody(responseBody);

            var responseBodyToLog = responseBodyTruncateResult.TruncatedBody;
            var requestBodyToLog = requestBody;

            // Obfuscate response and/or request if needed
            if (obfuscateResponse)
            {
                var obfuscationResult = JsonObfuscator.Obfuscate(responseBodyToLog, logger);

                if (obfuscationResult.AnyPropertyObfuscated)
                {
                    responseBodyToLog = obfuscationResult.Json;
                    logger.Obfuscation($"{currentPath}, response obfuscated in time (milliseconds): {obfuscationResult.ObfuscationTime.TotalMilliseconds}");
                }
            }

            var obfuscationResultReq = JsonObfuscator.Obfuscate(requestBodyToLog, logger);

            if (obfuscationResultReq.AnyPropertyObfuscated)
            {
                requestBodyToLog = obfuscationResultReq.Json;
                logger.Obfuscation($"{currentPath}, request obfuscated in time (milliseconds): {obfuscationResultReq.ObfuscationTime.TotalMilliseconds}");
            }

            requestBodyToLog += userInfo;

            //log request or api request for external integrations
            if (IsApiRequest(currentPath))
            {
                logger.ApiRequest(request, requestBodyToLog, responseWatch.ElapsedMilliseconds, responseBodyToLog, responseBodyTruncateResult.ResponseBodySize, responseBodyTruncateResult.ResponseBodySizeAfterTrunacte);
            }
            else
            {
                logger.Request(request, requestBodyToLog, responseWatch.ElapsedMilliseconds, responseBodyToLog, responseBodyTruncateResult.ResponseBodySize, responseBodyTruncateResult.ResponseBodySizeAfterTrunacte);
            }
        }

        /// <summary>
        /// Produces a newline-framed line such as "UserId: …, SiteId: …, RoleId: …, MissionId: …,
        /// Roles: a, b". An invalid userInfo gives an empty string.
        /// </summary>
        private string LogUserInfo(LoggedUserInfo userInfo)
        {
            var userInfoMessage = string.Empty;
            if (userInfo.IsValid)
            {
                var userInfoString = $"{Environment.NewLine}" +
                                     $"UserId: {userInfo.UserId}, " +
                                     $"SiteId: {userInfo.SiteId}, " +
                                     $"RoleId: {userInfo.CurrentRoleId}, " +
                                     $"MissionId: {userInfo.CurrentMissionId}, " +
                                     $"Roles: {string.Join(", ", userInfo?.RoleIds)}" +
                                     $"{Environment.NewLine}";

                userInfoMessage = userInfoString;
            }

            return userInfoMessage;
        }

        private int ReadResponseLoggingLimit(string configurationKey, IConfiguration configuration)
        {
            return configuration.GetValue<int>(configurationKey);
        }

        /// <summary>
        /// Splits on ';' and drops empty items, so "/health;;/swagger" gives two paths. A missing
        /// key gives an empty list rather than null.
        /// </summary>
        private IList<PathString> ReadPathsConfiguration(string configurationKey, IConfiguration configuration)
        {
            var pathsToExclude = configuration.GetValue<string>(configurationKey)?.Split(pathItemsSeparator);

            return pathsToExclude?.Where(x => !string.IsNullOrEmpty(x))
                                  .Select(excludedPath => new PathString(excludedPath))
                                  .ToList() ?? [];
        }

        /// <summary>
        /// Compared by exact, case-sensitive string equality with Request.Path.Value, so a trailing
        /// slash or different casing does not match.
        /// </summary>
        private string[] SyncEndpoints()
        {
            return [
                "/api/synchronization/ping",
                "/api/synchronization/state-sync",
                "/api/synchronization/data-sync",
                "/api/synchronization/session-sync",
                "/api/synchronization/master-state"
                ];
        }
    }
}
