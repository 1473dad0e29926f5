/*
 * Shared helper that URL-unescapes route and query values and passes null or empty strings through
 * unchanged.
 */
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Controllers.Base
{
    public class BaseRestApiController:Controller
    {
        protected string UrlParameterDecode(string value)
        {
            if (!string.IsNullOrEmpty(value))
                return Uri.UnescapeDataString(value);
            return value;
        }
    }
}
