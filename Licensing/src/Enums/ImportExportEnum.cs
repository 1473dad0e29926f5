/*
 * The two import and export options, starting with None at 1.
 */
using Licensing.Enums;

namespace Licensing.Enums
{
    public enum ImportExportEnum
    {
        None = 1,
        MpFeuer = 2
    }
}
