/*
 * An archive backend that also takes an execution context describing its site and category.
 */
namespace DocumentArchive.Abstractions.Storage;

public interface IDocumentStorageProvider : IDocumentArchive
{
	Task SetExecutionContext(IDocumentStorageExecutionContext effectiveContext);
}
