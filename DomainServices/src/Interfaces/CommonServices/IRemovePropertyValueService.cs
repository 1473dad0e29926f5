/*
 * Removes a property value described by the given contract, returning nothing.
 */
namespace Interfaces.CommonServices
{
    public interface IRemovePropertyValueService
    {
        void Remove(IRemovePropertyValueContract contract);
    }
}
