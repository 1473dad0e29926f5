/*
 * Pairs an optional Id with an Email entity and implements the shared form-input contract
 * interface.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.EmailDetails;

public class EmailExportContract : IFormInputContractBase
{
    public Guid? Id { get; set; }
    public Email Email { get; set; }
}
