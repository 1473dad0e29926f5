/*
 * Extends an enum contract for a mission priority color with red, green and blue channels read
 * from the color attribute on the enum value.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.MissionPriorities;

public class MissionPriorityColorEnumContract : EnumContract<MissionPriorityColorEnum>
{
    public byte Red { get; set; }
    public byte Green { get; set; }
    public byte Blue { get; set; }

    /// <summary>
    /// Leaves all three channels at 0.
    /// </summary>
    public MissionPriorityColorEnumContract() { }

    public MissionPriorityColorEnumContract(MissionPriorityColorEnum colorEnum) : base(colorEnum)
    {
        try
        {
            Red = EnumHelper.GetRedFromColorAttribute(colorEnum);
            Green = EnumHelper.GetGreenFromColorAttribute(colorEnum);
            Blue = EnumHelper.GetBlueFromColorAttribute(colorEnum);
        }
        catch(Exception)
        {
			Red = 0;
			Green = 0;
			Blue = 0;
		}
    }
}
