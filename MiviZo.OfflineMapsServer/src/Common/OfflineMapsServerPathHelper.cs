using System;

namespace MiviZo.OfflineMapsServer.Common
{
    public static class OfflineMapsServerPathHelper
    {
        /// <summary>
        /// Creates a relative path from one file or folder to another.
        /// </summary>
        /// <param name="fullPath">The absolute path to convert.</param>
        /// <param name="basePath">The base path to which the full path should be relative to.</param>
        /// <returns>The relative path, or <paramref name="fullPath"/> if the paths don't share the same root.</returns>
        public static string GetRelativePath(string fullPath, string basePath)
        {
            // Require trailing separator for path
            if (!basePath.EndsWith(Path.DirectorySeparatorChar))
            {
                basePath += Path.DirectorySeparatorChar;
            }

            Uri baseUri = new Uri(basePath);
            Uri fullUri = new Uri(fullPath);

            Uri relativeUri = baseUri.MakeRelativeUri(fullUri);

            // Uri's use forward slashes so convert back to the platform's separator
            return relativeUri.ToString().Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
