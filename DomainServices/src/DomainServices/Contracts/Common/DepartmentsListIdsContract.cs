namespace DomainServices.Contracts.Common;

/// <summary>
/// contrakt pro list Id s potvrzením
/// </summary>
public class DepartmentsListIdsContract : ListIdsContract
{
    /// <summary>
    /// Confirmed zda je složka služba potvrzena.
    /// </summary>
    public bool Confirmed { get; set; }
}
