/*
 * Defines symbol choices, each tied to a translation key and an image name. Only None and Catering
 * have explicit values, so the rest count on by one: GasStation is 3, Drinkwater 4, Hotwater 5,
 * Energy 6, Energy2 7 and Maitenance 8. Inserting a member before Maitenance shifts every later
 * value.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[Symbol]
public enum LogisticEnum
{
    [TranslationKey("SE_none"), Image("se_None")]
    None = 1,

    [TranslationKey("SE_provisions"), Image("se_342_catering")]
    Catering = 2,

    [TranslationKey("SE_commodities_and_operating_material"), Image("se_343_gasstation")]
    GasStation,

    [TranslationKey("SE_drinking_water"), Image("se_344_drinkwater")]
    Drinkwater,

    [TranslationKey("SE_wash_water"), Image("se_344_hotwater")]
    Hotwater,

    [TranslationKey("SE_electricity"), Image("se_345_energy")]
    Energy,

    [TranslationKey("SE_electricity2"), Image("se_345_energy2")]
    Energy2,

    [TranslationKey("SE_maintenance_and_repair_material_infrastructure"), Image("se_346_maitenance")]
    Maitenance,
}
