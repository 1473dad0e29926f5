/*
 * Extends EnumContract with an IsEnabled flag that is set together with the enum value, or left
 * false by the parameterless constructor.
 */
using Common.Enums;

namespace DomainServices.Contracts.Overview;

public class OverviewEnumContract<T> : EnumContract<T> where T : struct, Enum
{
    public bool IsEnabled { get; set; }

    public OverviewEnumContract()
    {

    }

    public OverviewEnumContract(T enumValue, bool isEnabled) : base(enumValue)
    {
        IsEnabled = isEnabled;
    }
}
