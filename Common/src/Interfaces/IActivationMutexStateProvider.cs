/*
 * Sets and reads a three-state validity flag: true, false or null.
 */
namespace Common.Interfaces
{
	public interface IActivationMutexStateProvider
	{
		void SetIsValid(bool? value);

		bool? IsValid();
	}
}
