/*
 * Reads and writes the last login date asynchronously, held as a string.
 */
using System.Threading.Tasks;

namespace Common.Interfaces
{
	public interface ILastLoginDateService
	{
		Task<string> Get();

		Task Set(string value);
	}
}
