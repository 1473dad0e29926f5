/*
 * Holds Swagger API version names and a path-schema map that starts empty; the map field is static
 * and writable and typed read-only.
 */
using System.Collections.Generic;

namespace Common
{
    public static class SwaggerConstants
    {
        public const string ApiVersion1 = "v1";
        public const string ApiVersion2 = "v2";
        public static IReadOnlyDictionary<string, List<string>> ApiPathSchemas;

        static SwaggerConstants()
        {
            ApiPathSchemas = new Dictionary<string, List<string>>();
        }
    }
}
