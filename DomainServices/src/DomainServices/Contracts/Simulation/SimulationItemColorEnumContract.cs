/*
 * Colour option carrying an enum value with its red, green and blue bytes, where IsEmpty separates
 * a chosen colour from the no-colour default.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Simulation;

public class SimulationItemColorEnumContract : EnumContract<SimulationItemColorEnum>
{
    public byte Red { get; set; }
    public byte Green { get; set; }
    public byte Blue { get; set; }
    public bool IsEmpty { get; set; }

    /// <summary>
    /// With no colour chosen, the bytes stay 0 and IsEmpty is set, so readers should check IsEmpty
    /// rather than the bytes.
    /// </summary>
    public SimulationItemColorEnumContract()
    {
        IsEmpty = true;
    }

    public SimulationItemColorEnumContract(SimulationItemColorEnum colorEnum) : base(colorEnum)
    {
        // Each channel comes from an EnumHelper lookup on the given value.
        Red = EnumHelper.GetRedFromColorAttribute(colorEnum);
        Green = EnumHelper.GetGreenFromColorAttribute(colorEnum);
        Blue = EnumHelper.GetBlueFromColorAttribute(colorEnum);
        IsEmpty = false;
    }
}
