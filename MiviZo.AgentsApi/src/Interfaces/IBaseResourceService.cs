/*
 * Contract for services that apply FMS and GPS updates to a resource; the base resource controller
 * wraps each response in a 200 result.
 */
using MiviZo.AgentsApi.Contracts.Resources;

namespace MiviZo.AgentsApi.Interfaces;

public interface IBaseResourceService
{
    Task<BaseUpdateResourceFMSResponseContract> UpdateResourceFMS(BaseUpdateResourceFMSContract updateResourceFMSContract);
    Task<BaseUpdateResourceGPSResponseContract> UpdateResourceGPS(BaseUpdateResourceGPSContract updateResourceGPSContract);
}
