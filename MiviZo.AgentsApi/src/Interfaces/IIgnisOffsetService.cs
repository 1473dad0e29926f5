/*
 * Persists an integer offset; the Ignis ACP resource controller calls it before each update.
 */
namespace MiviZo.AgentsApi.Interfaces;

public interface IIgnisOffsetService
{
	Task SaveOffset(int offset);
}
