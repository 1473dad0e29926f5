using MiviZo.RestApi.Contracts.ObjectManagement;

namespace MiviZo.RestApi.Interfaces;

/// <summary>
/// Landmark object types: read, add and update.
/// </summary>
public interface ILandmarkObjectTypeRestApiService : IBaseRestApiService<LandmarkObjectTypeRestApiContract>
{
}
