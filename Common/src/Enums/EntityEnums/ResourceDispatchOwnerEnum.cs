namespace Common.Enums.EntityEnums;

/// <summary>
/// The owners that may set a resource status, as the int ids DispatchOwnerAttribute takes (an
/// attribute argument cannot convert an enum to int, so these are constants).
/// </summary>
public static class ResourceDispatchOwnerEnum
{
    public const int Central = 1;
    public const int Organogram = 2;
    public const int Crm = 3;
    public const int Program = 4;
}
