/*
 * Carries symbol search input: a category, name text, a ShowOnlyResourceServicesSymbols flag and
 * the allowed renderers; SymbolRenderers may be null.
 */
using System.Collections.Generic;
using Common.Enums.EntityEnums;
using DomainModel.Enums;

namespace DomainServices.Contracts.Map.Symbol;

public class GetSymbolsSearchContract
{
    public SymbolCategoryEnum Category { get; set; }

    public string Name { get; set; }
    
    public bool ShowOnlyResourceServicesSymbols { get; set; }

    public IEnumerable<SymbolRendererEnum> SymbolRenderers { get; set; }
}
