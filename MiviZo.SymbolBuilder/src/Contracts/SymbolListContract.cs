/*
 * Holds one list of symbol definitions with a separately stored TotalCount.
 */
namespace MiviZo.SymbolBuilder.Contracts;

public class SymbolListContract
{
    public List<SymbolDefinitionContract> Items { get; set; }
    public int TotalCount { get; set; }
}
