/*
 * Symbol definition with a name, Base64 image string, category, renderer, an optional predefined
 * code, and flags for resource-base use and labels.
 */
using MiviZo.RestApi.Contracts.Base;
using Common.Enums.EntityEnums;
using DomainModel.Enums;

namespace MiviZo.RestApi.Contracts.Symbol;

public class SymbolRestApiContract : BaseRestApiContract
{
    public string SymbolName { get; set; }
    public string ImageBase64 { get; set; }
    public DateTime? DateModified { get; set; }
    public SymbolCategoryEnum SymbolCategoryEnum { get; set; }
    public bool IsResourceBaseSymbol { get; set; }
    /// <summary>
    /// Null means no predefined symbol code is set.
    /// </summary>
    public PredefinedSymbolEnum? PredefinedSymbolCodeEnum { get; set; }
    public bool IsLabelAllowed { get; set; }
    public SymbolRendererEnum SymbolRendererEnum { get; set; }
}
