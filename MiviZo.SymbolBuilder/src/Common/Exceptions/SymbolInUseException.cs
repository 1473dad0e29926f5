/*
 * Exception for a symbol still in use, built only through WithSymbolId, which puts the id into the
 * message.
 */
namespace MiviZo.SymbolBuilder.Common.Exceptions;

public class SymbolInUseException : Exception
{
    private SymbolInUseException(string message) : base(message)
    {
    }

    public static SymbolInUseException WithSymbolId(Guid id) =>
        new($"Symbol with id {id} is in use");
}
