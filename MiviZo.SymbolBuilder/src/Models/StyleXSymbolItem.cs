/*
 * One StyleX symbol item; strings start empty instead of null, and Id and Class start at zero.
 */
namespace MiviZo.SymbolBuilder.Models;

public class StyleXSymbolItem
{
    public string Category { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string Tags { get; set; } = string.Empty;
    public string Content { get; set; } = string.Empty;
    public string Key { get; set; } = string.Empty;
    public int Id { get; set; }
    public int Class { get; set; }
}
