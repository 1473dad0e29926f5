using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;

namespace DomainModel.Helpers;

public static partial class ContextExtension
{
    /// <summary>
    /// The symbols a new workspace starts with. The seeding methods look these up again by
    /// SymbolName (staging areas and resource types), so the names must stay as they are.
    /// </summary>
    private static List<Symbol> InitSymbols()
    {
        return new List<Symbol>
        {
            NewSymbol("Bereitstellungsraum", SymbolCategoryEnum.Command, false),
            NewSymbol("Einsatzabschnittsleitung im Einsatz", SymbolCategoryEnum.Command, true),
            NewSymbol("Technische Einsatzleitung im Einsatz", SymbolCategoryEnum.Command, true),
            NewSymbol("Löschstaffel", SymbolCategoryEnum.Fire, true),
            NewSymbol("Löschgruppe", SymbolCategoryEnum.Fire, true),
            NewSymbol("Löschzug einer Feuerwehr", SymbolCategoryEnum.Fire, true),
            NewSymbol("Verband", SymbolCategoryEnum.Fire, true),
        };
    }

    private static Symbol NewSymbol(string name, SymbolCategoryEnum category, bool isResourceBaseSymbol)
    {
        return new Symbol
        {
            SymbolName = name,
            SymbolCategoryEnum = category,
            IsResourceBaseSymbol = isResourceBaseSymbol,
            SymbolRenderer = SymbolRendererEnum.Default,
        };
    }
}
