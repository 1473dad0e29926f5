/*
 * Carries a list of symbol category enum entries, created empty so callers can add to it without a
 * null check.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Map.Symbol
{
    public class GetCategoryContract
    {
        public GetCategoryContract()
        {
            Category = [];
        }

        public List<EnumContract<SymbolCategoryEnum>> Category { get; set; }
    }
}
