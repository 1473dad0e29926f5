namespace DomainServices.Contracts.Common;

/// <summary>
/// Kontrakt s jménem a Id
/// </summary>
public class IdentifiableValueItemContract : ValueItemContract
{
    /// <summary>
    /// Id hodnoty
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Equal only when both Id and Value match, so items with the same text and different ids
    /// differ.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is IdentifiableValueItemContract contract &&
               this.Id.Equals(contract.Id) &&
               base.Value == contract.Value;
    }

    /// <summary>
    /// Hashes the same two values Equals compares, keeping both consistent in hash sets and
    /// dictionaries.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(this.Id, this.Value);
    }
}
