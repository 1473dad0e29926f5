namespace DomainServices.Contracts.Common;

/// <summary>
/// Hodnota, která je v atributu stringová. Tento contract lze použít pro jednoduché dropdowny, místo enumů.
/// </summary>
public class ValueItemContract
{
    /// <see cref="Attribute.Value"/>
    public string Value { get; set; } = null!;

    /// <summary>
    /// Equality and hashing use only Value, so two items with the same text are interchangeable.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is ValueItemContract contract &&
               this.Value == contract.Value;
    }

    /// <summary>
    /// Consistent with Equals: hashes the single compared value.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(this.Value);
    }
}
