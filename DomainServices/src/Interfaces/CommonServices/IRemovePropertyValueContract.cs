namespace Interfaces.CommonServices
{
    /// <summary>
    /// Marks a contract whose [RemoveValue] properties are cleared by IRemovePropertyValueService.
    /// </summary>
    public interface IRemovePropertyValueContract
    {
    }
}
