/*
 * Priority option for simulation messages, built either empty or from an image enum contract whose
 * key, numeric value and CSS class it copies.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Simulation;

public class SimulationMessagePriorityContract
{
    public int Value { get; set; }
    public string Name { get; set; } = null!;
    public string TranslationKey { get; set; } = null!;
    public string? CssClassName { get; set; } = null!;
    public bool IsJoker { get; set; }
    public bool IsEmpty { get; set; }
    public string? Number { get; set; }
    public bool NotUsed { get; set; }

    public SimulationMessagePriorityContract()
    {
    }

    /// <summary>
    /// Only TranslationKey, the integer cast of Value and CssClassName are taken from the source,
    /// and every other member keeps its default.
    /// </summary>
    public SimulationMessagePriorityContract(EnumImageContract<MessagePriorityEnum> priority)
    {
        TranslationKey = priority.TranslationKey;
        Value = (int)priority.Value;
        CssClassName = priority.CssClassName;
    }
}
