/*
 * Exception for a StyleX dictionary that lacks something it needs. The constructor is private, so
 * instances come only from the four factory methods, each appending the dictionary name to its own
 * fixed message, for example NoBasePath("X") gives "No base path found for style dictionary X".
 */
namespace MiviZo.SymbolBuilder.Common.Exceptions;

public class StyleXCombinationFileMissing : Exception
{
    private StyleXCombinationFileMissing(string message) : base(message)
    {
    }

    public static StyleXCombinationFileMissing NoBasePath(string dictionaryName) =>
        new("No base path found for style dictionary " + dictionaryName);

    public static StyleXCombinationFileMissing SymboleTypeNotSupported(string dictionaryName) =>
        new("Symbol type not supported for dictionary " + dictionaryName);

    public static StyleXCombinationFileMissing Gruppenwerte(string dictionaryName) =>
        new("Gruppenwerte not found for dictionary " + dictionaryName);

    public static StyleXCombinationFileMissing Feldgruppe(string dictionaryName) =>
        new("Feldgruppe not found for dictionary " + dictionaryName);
}
