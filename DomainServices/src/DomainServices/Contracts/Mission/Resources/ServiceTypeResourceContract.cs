/*
 * Pairs a resource service type with its enum description as Name and its class image. The
 * constructor reads both once.
 */
using DomainModel.Entitites;
using Common.Enums.EntityEnums;
using Common;


namespace DomainServices.Contracts.Mission.Resources;

public class ServiceTypeResourceContract {
    public ResourceServicesEnum Value { get; set; }

    public string Name { get; set; }

    public string ImageSource { get; set; }

    public ServiceTypeResourceContract(ResourceServicesEnum value) {
        Value = value;
        Name = value.GetDescription();
        ImageSource = value.GetClassImage();
    }
}
