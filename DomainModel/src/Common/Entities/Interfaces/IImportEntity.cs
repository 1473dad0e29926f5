namespace DomainModel.Common.Entities.Interfaces
{
    /// <summary>
    /// Marks an entity that can be imported; its import keys are the properties carrying
    /// ImportKeyAttribute (see ImportEntityExtensions).
    /// </summary>
    public interface IImportEntity
    {
    }
}
