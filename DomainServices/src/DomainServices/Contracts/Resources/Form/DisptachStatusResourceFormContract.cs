/*
 * Wraps one ResourceMissionStatusEnum value as a form option, with Name and ImageSource looked up
 * through EnumHelper. The parameterless constructor leaves both strings null, because the null!
 * initializers only silence nullable warnings.
 */
using Common;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Resources.Form;

public class DisptachStatusResourceFormContract
{
    public ResourceMissionStatusEnum Value { get; set; }
    public string Name { get; set; } = null!;
    public string ImageSource { get; set; } = null!;

    public DisptachStatusResourceFormContract() { }

    public DisptachStatusResourceFormContract(ResourceMissionStatusEnum type)
    {
        Value = type;
        Name = EnumHelper.GetDescription(type);
        ImageSource = EnumHelper.GetClassImage(type);
    }
}
