/*
 * Wraps a resource mission status value with its translation key as Name and its class image as
 * ImageSource. The constructor derives both once from the enum's extension methods.
 */
using DomainModel.Entitites;
using Common.Enums.EntityEnums;
using Common;


namespace DomainServices.Contracts.Mission.Resources;

public class ResourceMissionStatusResourceContract {
    public ResourceMissionStatusEnum Value { get; set; }

    public string Name { get; set; }

    public string ImageSource { get; set; }

    public ResourceMissionStatusResourceContract(ResourceMissionStatusEnum value) {
        Value = value;
        Name = value.GetTranslationKey();
        ImageSource = value.GetClassImage();
    }
}
