using System;

namespace Common
{
    /// <summary>
    /// Extension forms of the EnumHelper attribute readers, so any enum value can be asked for its
    /// translation key, image class or description directly.
    /// </summary>
    public static class EnumExtensions
    {
        public static string GetTranslationKey(this Enum enumValue)
        {
            return EnumHelper.GetTranslationKey(enumValue);
        }

        public static string GetClassImage(this Enum enumValue)
        {
            return EnumHelper.GetClassImage(enumValue);
        }

        public static string GetDescription(this Enum enumValue)
        {
            return EnumHelper.GetDescription(enumValue);
        }
    }
}
