/*
 * Reports whether setting a marker's custom properties changed its symbol.
 */
namespace DomainServices.Contracts.Common;
internal class SetMarkerCustomPropertiesResultContract
{
    public bool SymbolIdHasBeenChanged { get; set; }
}
