/*
 * Carries an optional Id with license XML and activation XML strings as form input.
 */
using Common.Abstrations.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.Licenses;

public class LicenseFormInputContractBase : IFormInputContractBase
{
    public Guid? Id { get; set; }
    public string? XML { get; set; }
    public string? ActivationXML { get; set; }
}
