/*
 * Describes a symbol: id, name, category, image bytes, an optional predefined code, its renderer,
 * and flags for whether labels are allowed and IsResourceBaseSymbol.
 */
using System;
using Common.Enums.EntityEnums;
using DomainModel.Enums;

namespace DomainServices.Contracts.Map.Symbol;

public class SymbolContract
{
    public Guid Id { get; set; }

    public string SymbolName { get; set; }

    public SymbolCategoryEnum SymbolCategoryEnum { get; set; }

    public byte[] Image { get; set; }

    public PredefinedSymbolEnum? PredefinedSymbolCodeEnum { get; set; }

    public bool IsLabelAllowed { get; set; }

    public SymbolRendererEnum SymbolRendererEnum { get; set; }

    public bool IsResourceBaseSymbol {get;set;}
}
