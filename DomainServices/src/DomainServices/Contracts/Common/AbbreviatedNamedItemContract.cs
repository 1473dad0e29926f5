using DomainModel.Common.Entities.Interfaces;

namespace DomainServices.Contracts.Common;

/// <summary>
/// Contrakt pro API zkrácených názvů entity
/// </summary>
public class AbbreviatedNamedItemContract
{
    /// <summary>
    /// Idetifikátor hasseru tematu
    /// </summary>
    public Guid? Id { get; set; }

    /// <summary>
    /// Název tematu
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Zkrácený název tematu
    /// </summary>
    public string? Abbreviation { get; set; }

    /// <summary>
    /// Parameterless constructor for deserialisation; all three values stay null.
    /// </summary>
    public AbbreviatedNamedItemContract() { }

    /// <summary>
    /// Vytvoření zdrojového contractu ze zadané entity
    /// </summary>
    /// <param name="namedItem">Entita</param>
    public AbbreviatedNamedItemContract(IAbbreviatedNamedItemEntity namedItem)
    {
        // Copies Id, Name and Abbreviation straight from the entity; a null entity throws
        // NullReferenceException here.
        this.Id = namedItem.Id;
        this.Abbreviation = namedItem.Abbreviation;
        this.Name = namedItem.Name;
    }
}
