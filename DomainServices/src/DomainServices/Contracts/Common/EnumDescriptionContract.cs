namespace DomainServices.Contracts.Common;

/// <summary>
/// Kontrakt pro zobrazení popisku a tooltipu u enumerátorů.
/// </summary>
public class EnumDescriptionContract
{
    /// <summary>
    /// ID položky v datasetu (enués)
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Textový popisek položky enumu
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Název pro lokalizaci
    /// </summary>
    public string Value { get; set; }

    /// <summary>
    /// Optional picture for the enum item; only the four-argument constructor sets it.
    /// </summary>
    public string? ImageSource { get; set; }

    public EnumDescriptionContract()
    {
    }

    /// <summary>
    /// Note the order: id, then display name, then the localisation key.
    /// </summary>
    public EnumDescriptionContract(int id, string name, string value)
    {
        this.Id = id;
        this.Value = value;
        this.Name = name;
    }

    public EnumDescriptionContract(int id, string name, string value, string imageSource)
    {
        this.Id = id;
        this.Value = value;
        this.Name = name;
        this.ImageSource = imageSource;
    }
}
