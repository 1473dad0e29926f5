/*
 * Chooses label font and top padding for a symbol. The default sector template gets Arial with 12
 * padding and a size that shrinks as the label grows; every other symbol gets Verdana 12 with 6
 * padding.
 */
using MiviZo.SymbolBuilder.Contracts;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Interfaces.Symbols;

namespace DomainServices.Services.Symbols;

internal class SymbolWithLabelSubservice : ISymbolWithLabelSubservice
{
    public SymbolWithLabelParametersContract GetParameters(Symbol symbol, string label)
    {
        if (IsDefaultSectorSymbol(symbol))
        {
            return new SymbolWithLabelParametersContract
            {
                FontName = "Arial",
                FontSize = GetFontSizeForDefaultSectorSymbol(label),
                PaddingTop = 12
            };
        }

        return new SymbolWithLabelParametersContract
        {
            FontName = "Verdana",
            FontSize = 12,
            PaddingTop = 6
        };
    }

    /// <summary>
    /// Both checks must hold, so other sector symbols get the Verdana defaults.
    /// </summary>
    private bool IsDefaultSectorSymbol(Symbol symbol)
    {
        return symbol.SymbolRenderer == SymbolRendererEnum.SectorSymbol &&
               symbol.Id == global::Common.Consts.SymbolsIds.SectorSymbolTemplateId;
    }

    private int GetFontSizeForDefaultSectorSymbol(string label)
    {
        // A null label gives a null length and lands on 6, as do empty or six-plus characters;
        // "AB" gives 20.
        return label?.Length switch
        {
            1 => 28,
            2 => 20,
            3 => 14,
            4 => 10,
            5 => 8,
            _ => 6
        };
    }
}
