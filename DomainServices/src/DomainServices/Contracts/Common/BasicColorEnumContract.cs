using Common;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Common;

/// <summary>
/// Contrakt pro přenos zadané instance enumerátoru
/// </summary>
public class BasicColorEnumContract : EnumContract<BasicColorEnum>
{
    /// <summary>
    /// Hodnota Red barvy.
    /// </summary>
    public byte Red { get; set; }

    /// <summary>
    /// Hodnota Green barvy.
    /// </summary>
    public byte Green { get; set; }

    /// <summary>
    /// Hodnota Blue barvy.
    /// </summary>
    public byte Blue { get; set; }

    /// <summary>
    /// Parameterless constructor for deserialisation; red, green and blue all stay 0.
    /// </summary>
    public BasicColorEnumContract() { }

    /// <summary>
    /// Vytvoření contractu a doplnění atributů red, green, blue.
    /// </summary>
    /// <param name="colorEnum">Instance enumerátoru zdroje</param>
    public BasicColorEnumContract(BasicColorEnum colorEnum) : base(colorEnum)
    {
        // The three channels come from the colour attribute on the enum member.
        try
        {
            this.Red = EnumHelper.GetRedFromColorAttribute(colorEnum);
            this.Green = EnumHelper.GetGreenFromColorAttribute(colorEnum);
            this.Blue = EnumHelper.GetBlueFromColorAttribute(colorEnum);
        }
        catch
        {
            // If any lookup throws, all channels are reset to 0 so a partly read colour is never
            // returned, and the colour shows as black.
            this.Red = 0;
            this.Green = 0;
            this.Blue = 0;
        }
    }
}
