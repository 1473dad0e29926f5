/*
 * Attribute that flags whether a file type can be processed; an enum member without it reads as
 * false.
 */
using System;

namespace MiviZo.OfflineMapsServer.Common.Attributes
{
    public class FileTypeProcessableAttribute : Attribute
    {
        public bool IsProcessable { get; }
        public FileTypeProcessableAttribute(bool isProcessable)
        {
            IsProcessable = isProcessable;
        }
    }

}
