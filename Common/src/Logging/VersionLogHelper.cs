/*
 * Formats the assembly version and commit hash for log headers.
 */
using System.Text;

namespace Common.Logging
{
    public static class VersionLogHelper
    {
        public static void AppendVersionInfo(this StringBuilder sb)
        {
            var versionInfoText = GetVersionInfoText();
            // Nothing is appended when there is no version info, so the separator line never
            // appears on its own.
            if (!string.IsNullOrEmpty(versionInfoText))
            {
                sb.Append("Version:" + versionInfoText + System.Environment.NewLine);
                sb.Append("-------------------------" + System.Environment.NewLine);
            }
        }

        public static string GetVersionInfoText()
        {
            var sourceVersion = EnvironmentHelper.AssemblyVersion;
            var commitHash = EnvironmentHelper.AssemblyCommitHash;

            // Yields " version:hash" with a leading space, or an empty string when both are empty;
            // for example, version "1.2" with no hash gives " 1.2:".
            return !string.IsNullOrEmpty(sourceVersion) || !string.IsNullOrEmpty(commitHash) ? $" {sourceVersion}:{commitHash}" : "";
        }
    }
}
