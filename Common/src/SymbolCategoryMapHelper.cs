/*
 * Maps a resource service type to the symbol category of the same name. Other, and any unlisted
 * value including undefined integers cast to the enum, falls back to Resources.
 */
using Common.Enums.EntityEnums;

namespace Common
{
    public static class SymbolCategoryMapHelper
    {
        public static SymbolCategoryEnum GetSymbolCategory(ResourceServicesEnum serviceType)
        {
            return serviceType switch
            {
                ResourceServicesEnum.All => SymbolCategoryEnum.All,
                ResourceServicesEnum.Army => SymbolCategoryEnum.Army,
                ResourceServicesEnum.EMS => SymbolCategoryEnum.EMS,
                ResourceServicesEnum.Fire => SymbolCategoryEnum.Fire,
                ResourceServicesEnum.Other => SymbolCategoryEnum.Resources,
                ResourceServicesEnum.Police => SymbolCategoryEnum.Police,
                ResourceServicesEnum.Usar => SymbolCategoryEnum.USAR,
                _ => SymbolCategoryEnum.Resources
            };
        }
    }
}
