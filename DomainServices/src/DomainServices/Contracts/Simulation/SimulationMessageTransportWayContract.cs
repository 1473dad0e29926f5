/*
 * Transport way option that keeps the raw nullable enum value next to the base contract's name and
 * translation key.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Simulation;

public class SimulationMessageTransportWayContract : EnumContract<MessageTransportWayEnum>
{
    public MessageTransportWayEnum? MessageTransportWayValue { get; set; }

    public SimulationMessageTransportWayContract()
    {
    }

    /// <summary>
    /// Name and TranslationKey are set directly here instead of through the base constructor; the
    /// key comes from EnumHelper for the same value.
    /// </summary>
    public SimulationMessageTransportWayContract(MessageTransportWayEnum? enumValue)
    {
        MessageTransportWayValue = enumValue;
        Name = enumValue.ToString()!;
        TranslationKey = EnumHelper.GetTranslationKey(enumValue);
    }
}
