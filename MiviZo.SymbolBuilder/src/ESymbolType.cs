/*
 * Lists the symbol types, numbered implicitly from zero, so reordering members changes their
 * numeric values. Each member carries a translation key and StyleXMeta arguments in the order
 * description, dictionary name, file matcher.
 */
using Common.Attributes;
using MiviZo.SymbolBuilder.Common.Attributes;

namespace MiviZo.SymbolBuilder;

[GenerateClientEnum]
public enum ESymbolType
{
    [TranslationKey("EnumSymbolType_Einheit")]
    [StyleXMeta("Einheiten, Fahrzeuge", "Einheiten, Fahrzeuge", "Einheiten_Fahrzeuge")]
    Einheit,

    [TranslationKey("EnumSymbolType_Gefahren")]
    [StyleXMeta("Gefahren, Schäden", "Gefahren. Schäden", "Gefahren_Schaeden")]
    Gefahren,

    [TranslationKey("EnumSymbolType_Stellen")]
    [StyleXMeta("Stellen, Einrichtungen", "Stellen, Einrichtungen", "Stellen_Einrichtungen")]
    Stellen
}
