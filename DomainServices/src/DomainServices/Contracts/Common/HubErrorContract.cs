namespace DomainServices.Contracts.Common;

/// <summary>
/// Error
/// </summary>
public class HubErrorContract
{
    /// <summary>
    /// Error message. 
    /// </summary>
    public string ErrorMessage { get; set; } = null!;
}
