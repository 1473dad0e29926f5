/*
 * Exception for a symbol that could not be interpreted; the message adds the definition's
 * ToString, a JSON dump of its feature data and names.
 */
using MiviZo.SymbolBuilder.Entities;

namespace MiviZo.SymbolBuilder.Common.Exceptions;

public class SymbolNotInterpreted : Exception
{
    private SymbolNotInterpreted(string message) : base(message)
    {
    }

    public static SymbolNotInterpreted NotInterpreted(SymbolDefinition symbol) =>
        new($"Symbol {symbol.SymbolType:F} could not be interpreted ({symbol}).");
}
