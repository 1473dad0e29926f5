/*
 * Wraps a list of symbols, initialised empty so it is not null after construction.
 */
using System.Collections.Generic;

namespace DomainServices.Contracts.Map.Symbol
{
    public class GetSymbolsContract
    {
        public GetSymbolsContract()
        {
            Symbols = [];
        }

        public List<SymbolContract> Symbols { get; set; }
    }
}
