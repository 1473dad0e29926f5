/*
 * Holds a single member, SymbolPicture (1), which carries only an image name and no translation
 * key.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

public enum MenuEnum
{
    [Image("se_picture")]
    SymbolPicture = 1,
}
