/*
 * Returns an updated resource layer configuration string, built from JSON input and a mission id.
 */
namespace DomainServices.Interfaces.Maps.Internal;

internal interface IMapResourceLayerConfigurationSubservice
{
    Task<string> GetUpdatedConfiguration(string jsonData, Guid missionId);
}
