using MiviZo.RestApi.Contracts.Symbol;

namespace MiviZo.RestApi.Interfaces;

/// <summary>
/// Symbols: read by id or all.
/// </summary>
public interface ISymbolRestApiService : IBaseRestApiService<SymbolRestApiContract>
{
}
