/*
 * Carries a font size, top padding and font name as plain properties.
 */
namespace MiviZo.SymbolBuilder.Contracts;

public class SymbolWithLabelParametersContract
{
    public int FontSize { get; set; }
    public int PaddingTop { get; set; }
    public string FontName { get; set; }
}
