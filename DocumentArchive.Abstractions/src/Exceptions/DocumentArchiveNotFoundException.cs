/*
 * Abstract base for archive not-found errors, built on the framework's ObjectNotFoundException.
 */
using Framework.Exceptions;

namespace DocumentArchive.Abstractions.Exceptions;

public abstract class DocumentArchiveNotFoundException : ObjectNotFoundException
{
	public DocumentArchiveNotFoundException(string message) : base(message) {}
}
