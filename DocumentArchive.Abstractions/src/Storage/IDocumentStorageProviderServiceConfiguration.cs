/*
 * Lets a storage policy's provider add the dependency-injection services it needs to an
 * IServiceCollection.
 */
using Microsoft.Extensions.DependencyInjection;

namespace DocumentArchive.Abstractions.Storage;

public interface IDocumentStorageProviderServiceConfiguration
{
	/// <summary>
	/// Configure required services.
	/// </summary>
	void AddServices(IServiceCollection configure);
}
