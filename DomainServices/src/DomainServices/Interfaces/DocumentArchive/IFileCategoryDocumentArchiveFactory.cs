/*
 * Async archive creation per file category or for missions, internal to this assembly.
 */
using Common.Enums.EntityEnums;
using DocumentArchive.Abstractions;

namespace DomainServices.Interfaces.DocumentArchive;

internal interface IFileCategoryDocumentArchiveFactory
{
    Task<IDocumentArchive> Create(FileCategoryEnum fileCategory);
    Task<IDocumentArchive> CreateForMission();
}
