/*
 * Form input contract for entities shared with department stations. It holds the linked station
 * ids, a creator and an optional single department station id.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Entitites.General;

namespace DomainModel.Interfaces;

/// <summary>
/// The DomainServices IFormInputContract is written out in full, so the name refers to that
/// namespace's interface.
/// </summary>
public interface IHasAdministrativeDepartmentStationsContract : DomainServices.Interfaces.Administration.Common.IFormInputContract, IFormInputContractBase
{
  List<Guid> AdministrativeDepartmentStations { get; set; }

  AdministrativeEntityCreator Creator { get; set; }

  Guid? DepartmentStationId { get; set; }
}
