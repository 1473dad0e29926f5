namespace DomainServices.Interfaces.Administration.Common
{
    /// <summary>
    /// A service whose entities can be imported: each row is added or edited.
    /// </summary>
    public interface IImportableEntityService<T> : IAddableEntityService<T>, IEditableEntityService<T>
        where T : IFormInputContract
    {
    }
}
