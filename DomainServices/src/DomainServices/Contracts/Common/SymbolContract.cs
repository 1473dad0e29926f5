using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Common;

/// <summary>
/// Kontrakt pro značku v piktogramu kterou lze vložit do piktogramu na stanoviště a počer potřebného personálu tímto symbolem
/// </summary>
public class SymbolContract
{
    /// <summary>
    /// Identifikátor
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Obrázek
    /// </summary>
    public byte[] Image { get; set; } = null!;

    /// <summary>
    /// Zda obrázek lze verti textovým popisem
    /// </summary>
    public bool IsLabelAllowed { get; set; }

    /// <summary>
    /// Kategorie symbolu
    /// </summary>
    public SymbolCategoryEnum Category { get; set; }

    /// <summary>
    /// Parameterless constructor for deserialisation; Image remains null.
    /// </summary>
    public SymbolContract()
    {
    }

    /// <summary>
    /// IsLabelAllowed comes from the symbol's HasLabel flag.
    /// </summary>
    public SymbolContract(Symbol symbol)
    {
        this.Id = symbol.Id;
        this.Image = symbol.Image;
        this.Category = symbol.SymbolCategoryEnum;
        this.IsLabelAllowed = symbol.HasLabel;
    }
}
