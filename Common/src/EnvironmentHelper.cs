using System.Linq;
using System.Reflection;

namespace Common
{
    public static class EnvironmentHelper
    {
        private const string AssemblyCommitHashAttributeKey = "CommitHash";

        private static string assemblyVersion;
        /// <summary>
        /// Computed once per process and cached; the entry assembly is null when hosted from
        /// unmanaged code, and the null-forgiving operator does not prevent the resulting
        /// exception.
        /// </summary>
        public static string AssemblyVersion => 
            assemblyVersion ??= Assembly.GetEntryAssembly()!.GetName().Version?.ToString() ?? "";

        private static string assemblyCommitHash;
        /// <summary>
        /// Reads the AssemblyMetadata entry keyed "CommitHash" and gives an empty string when it is
        /// absent; the empty result is not cached, so a missing key is searched again on every
        /// access.
        /// </summary>
        public static string AssemblyCommitHash =>
            assemblyCommitHash ??= Assembly.GetEntryAssembly()!.GetCustomAttributes(typeof(AssemblyMetadataAttribute), false)
                .Cast<AssemblyMetadataAttribute>()
                .FirstOrDefault(x => x.Key == AssemblyCommitHashAttributeKey)
                ?.Value
                ?? "";

        /// <summary>
        /// Gets the build date in UTC of an assembly written to the metadata;
        /// returns the default <see cref="System.DateTime"/> value if there is no valid build date.
        /// </summary>
        /// <param name="assembly">The .NET assembly.</param>
        /// <returns>The build date of the .NET assembly.</returns>
        public static System.DateTime GetBuildDate(Assembly assembly)
        {
            var infVersion = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();

            if (infVersion?.InformationalVersion != null)
            {
                var value = infVersion.InformationalVersion;
                // Expects an informational version such as "1.2.0+build20240105103000"; everything
                // after "+build" has to be exactly 14 digits in yyyyMMddHHmmss format.
                var plusIndex = value.IndexOf("+build");

                // Requiring the index to be greater than 0 means a value that begins with
                // "+build", with no version before it, is not parsed.
                if (plusIndex > 0)
                {
                    value = value.Substring(plusIndex + "+build".Length);

                    // DateTimeStyles.None leaves Kind unspecified; the value is treated as UTC
                    // only by convention.
                    if (System.DateTime.TryParseExact(value, "yyyyMMddHHmmss",
                        System.Globalization.CultureInfo.InvariantCulture,
                        System.Globalization.DateTimeStyles.None, 
                        out var result))
                    {
                        return result;
                    }
                }
            }

            return default;
        }
    }
}
