/*
 * Builds a SymbolWithLabelParametersContract from a Symbol entity together with a label string.
 */
using MiviZo.SymbolBuilder.Contracts;
using DomainModel.Entitites;
using DomainServices.Contracts.Map.Symbol;

namespace DomainServices.Interfaces.Symbols;

public interface ISymbolWithLabelSubservice
{
    SymbolWithLabelParametersContract GetParameters(
        Symbol symbol,
        string label
    );
}
