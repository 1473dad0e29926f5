/*
 * Synchronous mapping from a file category to its Guid.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.DocumentArchive;

public interface IFileCategoryMappingService
{
    Guid GetFileCategoryIdentifier(FileCategoryEnum fileCategoryEnum);
}
