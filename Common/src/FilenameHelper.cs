using System;
using System.IO;

namespace Common
{
    public static class FilenameHelper
    {
        /// <summary>
        /// Adds an extension to the name.
        /// 
        /// If a name has an extension, the new extension is appended after it.
        /// If extension is empty string, nothing is done.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="extension"></param>
        public static string AddExtension(string name, string extension)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (string.IsNullOrWhiteSpace(extension))
            {
                return name;
            }

            // Path.HasExtension treats anything after the last dot as an extension, so "report.v2"
            // counts as having one.
            if (Path.HasExtension(name))
            {
                // An extension that already has its leading dot, such as ".gz", is appended as it
                // is; "gz" gets a dot added. Either way "a.tar" becomes "a.tar.gz".
                if (Path.HasExtension(extension))
                {
                    return name + extension;
                }
                return name + "." + extension;
            }

            // ChangeExtension adds the dot itself when it is missing, so "a" plus "txt" gives
            // "a.txt", and a name with a trailing dot such as "a." gives "a.txt" as well.
            return Path.ChangeExtension(name, extension);
        }
    }
}
