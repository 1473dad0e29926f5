/*
 * Resolves a handler for a given sender or receiver type by invoking a delegate supplied at
 * construction. No choice is made here; the delegate decides which handler, if any, matches.
 */
using DomainModel.Enums;
using DomainServices.Interfaces.DocumentArchive;

namespace DomainServices.Services.DocumentArchive;

public class DocumentArchiveOperationsMatcher : IDocumentArchiveOperationsMatcher
{
    private readonly Func<DocumentArchiveSenderReceiverType, IDocumentArchiveOperationsHandlerService?> documentArchiveEventsGenerationProvider;
    
    public DocumentArchiveOperationsMatcher(Func<DocumentArchiveSenderReceiverType, IDocumentArchiveOperationsHandlerService?> documentArchiveReceiverProvider)
    {
        documentArchiveEventsGenerationProvider = documentArchiveReceiverProvider;
    }

    /// <summary>
    /// The result may be null, as the delegate's type allows, so callers must check it before use.
    /// </summary>
    public IDocumentArchiveOperationsHandlerService? GetValidDocumentArchiveOperationsHandlerService(DocumentArchiveSenderReceiverType type)
    {
        return documentArchiveEventsGenerationProvider.Invoke(type);
    }
}
