/*
 * Exception whose message names both the rejected StyleX version and the dictionary version.
 */
namespace MiviZo.SymbolBuilder.Common.Exceptions;

public class StyleXVersionNotSupported : Exception
{
    public StyleXVersionNotSupported(string version, string dicVersion) : base($"StyleX version {version} with dictonary {dicVersion} is not supported.")
    {
    }
}
