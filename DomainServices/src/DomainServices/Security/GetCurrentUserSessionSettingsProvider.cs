/*
 * Reads per-request session settings from HTTP headers: the current mission, role and UI language,
 * plus any report parameters sent as Report- headers. The optional getters return null or an empty
 * string when a header is absent. The Required variants turn absence into a
 * ForbiddenOperationException. All lookups go through the current HttpContext, so outside a
 * request they behave as if no header was sent.
 */
using Common.Exceptions;
using Common.Logging;
using DomainServices.Interfaces.Security;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace DomainServices.Security
{
    class GetCurrentUserSessionSettingsProvider : IGetCurrentUserSessionSettingsProvider
    {
        private readonly IHttpContextAccessor httpContextAccessor;
        private readonly ILogger Logger;
        public GetCurrentUserSessionSettingsProvider(ILogger logger, IHttpContextAccessor httpContextAccessor)
        {
            this.httpContextAccessor = httpContextAccessor;
            Logger = logger;
        }

        public Guid? GetCurrentMissionId() => TryGetHeaderValue<Guid?>("X-Current-Mission-Id", out var result) ? result : null;

        public Guid? GetCurrentRoleId() => TryGetHeaderValue<Guid?>("X-Current-Role-Id", out var result) ? result : null;

        public string GetCurrentUiLanguage() =>
            TryGetHeaderValue<string>("X-Current-Ui-Language", out var result) ? result : string.Empty;

        public Dictionary<string, string> GetReportParameters()
        {
            var result = new Dictionary<string, string>();

            // The success flag is ignored. On failure the helper leaves an empty dictionary, so
            // callers get an empty result rather than null.
            TryGetParametersValues(out result);

            return result;
        }

        public Guid GetRequiredCurrentMissionId()
        {
            // A missing header, a blank value or the literal text null or undefined all count as
            // absent and end in this exception.
            if (!TryGetHeaderValue<Guid>("X-Current-Mission-Id", out var result))
            {
                throw new ForbiddenOperationException();
            }

            return result;
        }

        public Guid GetRequiredCurrentRoleId()
        {
            if (!TryGetHeaderValue<Guid>("X-Current-Role-Id", out var result))
            {
                throw new ForbiddenOperationException();
            }

            return result;
        }

        private bool TryGetParametersValues(out Dictionary<string, string> result)
        {
            result = new Dictionary<string, string>();

            var headers = httpContextAccessor?.HttpContext?.Request.Headers;

            if (headers == null)
            {
                Logger.Error("DEVEXPRESS  REQUEST HEADER IS NULL");
                return false;
            }
            else
            {
                foreach (var parameter in headers)
                {
                    // Matching ignores case. The key is lowercased and stripped of report-, so a
                    // header Report-Region: North%20East becomes region mapped to North East after
                    // URL decoding.
                    if (parameter.Key.ToLower().StartsWith("Report-".ToLower()))
                    {
                        var valueDecodedFromUtf8 = HttpUtility.UrlDecode(parameter.Value);
                        result.Add(parameter.Key.ToLower().Replace("Report-".ToLower(), ""), valueDecodedFromUtf8);
                    }
                }

                if (result.Count > 0)
                {
                    return true;
                }
                else
                {
                    Logger.Error(string.Format("DEVEXPRESS  REQUEST HEADER EMPTY"));
                    return false;
                }
            }
        }
        private bool TryGetHeaderValue<T>(string headerKey, out T result)
        {
            result = default(T);
            var headers = httpContextAccessor?.HttpContext?.Request.Headers;

            // ASP.NET Core header collections match names case-insensitively, so the lowercased
            // key here and the original key below address the same entry.
            if (headers == null || !headers.ContainsKey(headerKey.ToLower()))
            {
                return false;
            }
            else
            {
                var stringValue = headers[headerKey].First();

                // Clients may send null or undefined as text. These are treated like a missing
                // header and leave result at its default.
                if (!string.IsNullOrWhiteSpace(stringValue) && stringValue != "null" && stringValue != "undefined")
                {
                    // Conversion uses the type's TypeDescriptor converter. A value that does not
                    // parse, such as a malformed GUID, raises an exception that is not caught
                    // here.
                    result = (T)System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(stringValue);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
