/*
 * Exposes one asynchronous check of the limit on open maps.
 */
namespace DomainServices.Interfaces.Maps.Access;

public interface IOpenMapLimitService
{
    Task VerfiyOpenMapsLimit();
}
