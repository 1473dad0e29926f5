/*
 * Describes one enum item by numeric id, name and the enum value itself, boxed as Enum so that any
 * enum type fits.
 */
namespace DomainServices.Contracts.Common;

public class SimpleEnumContract
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public Enum Value { get; set; } = null!;

    public string? ImageSource { get; set; }

    public SimpleEnumContract(int id, string name, Enum value)
    {
        this.Id = id;
        this.Name = name;
        this.Value = value;
    }

    /// <summary>
    /// Chains to the three-argument constructor and then adds the image source.
    /// </summary>
    public SimpleEnumContract(int id, string name, Enum value, string imageSource) : this(id, name, value)
    {
        this.ImageSource = imageSource;
    }
}
