/*
 * Holds the CX5 instance base URL, which defaults to empty; the two key constants compose to
 * "CommandX:CoreApi".
 */
using System.ComponentModel.DataAnnotations;

namespace BraneMex.CXMobile.Services.CX5Api.Options;

public class CxCoreOptions
{
    public const string ShortKey = "CoreApi";
    public const string Key = $"CommandX:{ShortKey}";
    [Display(Name = "Url", Description = "Url der CX5 Instanz")]
    public string BaseUrl { get; set; } = string.Empty;
}
