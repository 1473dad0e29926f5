/*
 * Radio channel entry whose Name is required by data-annotation validation while the other texts
 * are optional.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Validators;
using System.ComponentModel.DataAnnotations;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Dictionary;

public class RadioChannelRestApiContract : BaseRestApiContract
{
    [Required]
    public string Name { get; set; } = null!;

    public string? Description { get; set; }

    public string? GroupName { get; set; }

    public string? Explanation { get; set; }

    /// <summary>
    /// Type is a non-nullable enum, so when it is omitted it holds the enum's zero value, and
    /// EnumValidator then judges that value.
    /// </summary>
    [EnumValidator]
    public RadioChannelTypeEnum Type { get; set; }
}
