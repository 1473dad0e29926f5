/*
 * Plain data holder for a symbol with its items, icon bytes and text fields; nothing is
 * initialized, so reference properties stay null until assigned.
 */
namespace MiviZo.SymbolBuilder.Contracts;

public class SymbolContract
{
    public SymbolContract()
    {

    }

    public Guid Id { get; set; }
    public string Name { get; set; }
    public int Category { get; set; }
    public string CategoryText { get; set; }
    public string CIMSymbol { get; set; }
    public List<SymbolDefinitionContract> SymbolItemContracts { get; set; }
    public string SymbolItemsJSON { get; set; }
    public byte[] Icon { get; set; }
}
