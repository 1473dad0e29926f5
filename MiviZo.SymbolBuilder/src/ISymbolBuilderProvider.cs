/*
 * Supplies a symbol builder asynchronously, can clear its interpreters, and must be disposed.
 */
namespace MiviZo.SymbolBuilder;

public interface ISymbolBuilderProvider : IDisposable
{
    Task<ISymbolBuilder> GetSymbolBuilder();

    Task ClearInterpreters();
}
