/*
 * Get returns the name of the current database as a string.
 */
namespace Common.Interfaces
{
	public interface ICurrentDatabaseNameProviderService
	{
		string Get();
	}
}
