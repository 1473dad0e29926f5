/*
 * Returns selectable symbols and images of the most used symbols; only Symbols starts as an empty
 * list, and ImagesOfMostUsedSymbols starts null.
 */
using System.Collections.Generic;

namespace DomainServices.Contracts.Map.Symbol
{
    public class GetSelectableSymbolsContract
    {
        public GetSelectableSymbolsContract()
        {
            Symbols = [];
        }

        public List<SelectableSymbolContract> Symbols { get; set; }

        public List<SelectableSymbolImageContract> ImagesOfMostUsedSymbols { get; set; }
    }
}
