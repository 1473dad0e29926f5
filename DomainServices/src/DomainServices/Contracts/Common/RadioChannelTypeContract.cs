/*
 * Pairs a radio channel type with its display name.
 */
using Common;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Common;

public class RadioChannelTypeContract
{
    public RadioChannelTypeEnum Value { get; set; }

    public string Name { get; set; } = null!;

    /// <summary>
    /// Name is taken from EnumHelper.GetDescription for the given value.
    /// </summary>
    public RadioChannelTypeContract(RadioChannelTypeEnum radioChannelType)
    {
        Value = radioChannelType;
        Name = EnumHelper.GetDescription(radioChannelType);
    }
}
