using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Common;

/// <summary>
/// Kontrakt sloužicí jako výsledek validace.
/// </summary>
public class SimpleValidationContract
{

    /// <summary>
    /// Outcome of a validation, together with the user type found, which may be null.
    /// </summary>
    public bool IsValid { get; set; }

    public TypeOfUserEnum? TypeOfUser { get; set; }
}
