/*
 * Describes one sector by id and name, with an optional symbol id and its label.
 */
namespace DomainServices.Contracts.Victims;

public class GetSectorsContract
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public Guid? SymbolId { get; set; }

    public string SymbolLabel { get; set; }
}
