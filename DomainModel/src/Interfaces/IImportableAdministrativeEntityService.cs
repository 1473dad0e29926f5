/*
 * Shares an entity with the current department stations, and checks by id whether an entity is
 * already shared with them.
 */
using System.Threading.Tasks;

namespace DomainModel.Interfaces;

public interface IImportableAdministrativeEntityService
{
  Task ShareEntityWithCurrentDepartmentStations(IHasAdministrativeDepartmentStationsContract entity);
  Task<bool> CheckEntityIsSharedWithCurrentDepartmentStations(Guid Id);
}
