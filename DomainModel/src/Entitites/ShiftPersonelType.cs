namespace DomainModel.Entitites;

/// <summary>
/// Fixed kinds of <see cref="ShiftPersonelHandling"/>, each stored by its Guid.
/// </summary>
public sealed class ShiftPersonelType
{
    public static readonly ShiftPersonelType AssignToBlockedShift = new(new Guid("4ccc9e1c-0551-4197-a6ae-71def75f36dc"));

    private ShiftPersonelType(Guid guid) => Guid = guid;

    public Guid Guid { get; }
}
