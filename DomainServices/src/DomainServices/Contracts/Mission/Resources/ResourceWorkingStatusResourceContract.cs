/*
 * Pairs a resource working status value with its translation key and class image. The constructor
 * looks up both once from the enum.
 */
using Common.Enums.EntityEnums;
using Common;


namespace DomainServices.Contracts.Mission.Resources;

public class ResourceWorkingStatusResourceContract {
    public ResourceWorkingStatusEnum Value { get; set; }

    public string Name { get; set; }

    public string ImageSource { get; set; }

    public ResourceWorkingStatusResourceContract(ResourceWorkingStatusEnum value) {
        Value = value;
        Name = value.GetTranslationKey();
        ImageSource = value.GetClassImage();
    }
}
