using DomainServices.Contracts.Administration.Victims;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Interfaces.Administration.Victims;

/// <summary>
/// Victims added or edited through the administration import, checked for unique numbers.
/// </summary>
public interface IVictimService : IImportableEntityService<AddEditVictimContract>, IUniqueEntityService
{
}
