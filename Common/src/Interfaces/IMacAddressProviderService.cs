/*
 * Get returns MAC addresses as an array of strings.
 */
namespace Common.Interfaces
{
	public interface IMacAddressProviderService
	{
		string[] Get();
	}
}
