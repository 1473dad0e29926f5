/*
 * Attribute that attaches a file name extension to an enum member; a null or empty extension
 * throws ArgumentNullException.
 */
using System;

namespace MiviZo.OfflineMapsServer.Common.Attributes
{
    public class FileNameExtensionAttribute : Attribute
    {
        public string Extension { get; }
        public FileNameExtensionAttribute(string extension)
        {
            if (string.IsNullOrEmpty(extension))
            {
                throw new ArgumentNullException(nameof(extension));
            }

            Extension = extension;
        }
    }
}
