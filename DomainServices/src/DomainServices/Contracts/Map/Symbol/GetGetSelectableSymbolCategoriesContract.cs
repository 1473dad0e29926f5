/*
 * Pairs the selectable symbol categories with a default category value; Categories is not
 * initialised and may be null.
 */
using System.Collections.Generic;
using Common.Enums;

namespace DomainServices.Contracts.Map.Symbol;

public class GetGetSelectableSymbolCategoriesContract
{
    public SelectableSymbolCategoryEnum DefaultCategoryValue { get; set; }

    public List<SelectableSymbolCategoryContract> Categories { get; set; }
}
