/*
 * Generic contract exposing a mutable list of department station link objects of type TLink.
 */
namespace DomainModel.Interfaces;

public interface IHasAdministrativeDepartmentStations<TLink>
{
  List<TLink> AdministrativeDepartmentStations { get; set; }
}
