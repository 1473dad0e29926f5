/*
 * Wraps one FMSResourceStatusEnum value as a form option, with Name and ImageSource looked up
 * through EnumHelper. The parameterless constructor leaves both strings null, because null! only
 * silences nullable warnings.
 */
using Common;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Resources.Form;

public class FMSStatusResourceFormContract
{
    public FMSResourceStatusEnum Value { get; set; }
    public string Name { get; set; } = null!;
    public string ImageSource { get; set; } = null!;
    public FMSStatusResourceFormContract() { }

    public FMSStatusResourceFormContract(FMSResourceStatusEnum type)
    {
        Value = type;
        Name = EnumHelper.GetDescription(type);
        ImageSource = EnumHelper.GetClassImage(type);
    }
}
