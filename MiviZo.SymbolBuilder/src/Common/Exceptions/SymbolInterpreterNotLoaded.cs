/*
 * Exception for a symbol type with no loaded interpreter; the F format writes the enum member's
 * name into the message.
 */
namespace MiviZo.SymbolBuilder.Common.Exceptions;

public class SymbolInterpreterNotLoaded : Exception
{
    private SymbolInterpreterNotLoaded(string message) : base(message)
    {
    }

    public static SymbolInterpreterNotLoaded NoInterpreter(ESymbolType symbolType) =>
        new($"No interpreter found for symbol {symbolType:F}");
}
