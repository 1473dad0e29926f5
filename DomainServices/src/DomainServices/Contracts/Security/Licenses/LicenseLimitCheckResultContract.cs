namespace DomainServices.Contracts.Security.Licenses;

/// <summary>
/// Whether the licence allows the requested operation. When it does not, Message holds the
/// translation key and Parameters its translation parameters.
/// </summary>
public class LicenseLimitCheckResultContract
{
    public bool IsValid { get; set; }

    public string Message { get; set; }

    public IDictionary<string, string> Parameters { get; set; }
}
