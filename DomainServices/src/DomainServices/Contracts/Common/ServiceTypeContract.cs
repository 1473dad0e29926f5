/*
 * Pairs a resource service type with a name.
 */
using Common;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Common;
public class ServiceTypeContract
{
    public ResourceServicesEnum Value { get; set; }

    public string Name { get; set; } = null!;

    /// <summary>
    /// Name is filled from EnumHelper.GetTranslationKey, not from GetDescription as in
    /// RadioChannelTypeContract.
    /// </summary>
    public ServiceTypeContract(ResourceServicesEnum serviceType)
    {
        Value = serviceType;
        Name = EnumHelper.GetTranslationKey(serviceType);
    }
}
