/*
 * Governs sharing in the document archive: access levels per item and department station, which
 * clients have or lack access, share forms, per-department listings and share updates. It also
 * covers directory and file create, rename, upload and delete operations. Unlike the directory and
 * file services, these operations return non-nullable result types.
 */
using Contracts.DocumentArchive;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Directories;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Synchronization.DepartmentStations;

namespace DomainServices.Interfaces.DocumentArchive;

public interface IDocumentArchiveShareService
{
    /// <summary>
    /// The two overloads differ only in whether a department station id is passed explicitly.
    /// </summary>
    Task<EShareAccessType?> GetAccessLevel(Guid documentArchiveId, Guid departmentStationId, bool isDirectory);
    Task<EShareAccessType?> GetAccessLevel(Guid documentArchiveId, bool isDirectory);
    Task<List<string>> GetClientWithAccess(Guid documentArchiveId, bool isDirectory);
    Task<List<string>> GetClientWithNoAccess(Guid documentArchiveId, bool isDirectory);
    Task<DocumentArchiveShareFormContract> GetShareForm(Guid documentArchiveId, bool isDirectory);
    Task<DocumentArchiveShareFormContract> GetShareForm();

    /// <summary>
    /// Both department listings take a nullable station id; only this one also takes an optional
    /// start date.
    /// </summary>
    Task<List<DocumentArchiveShareContract>> GetAllDocumentArchiveIdWithAccessLevelInDepartment(
        Guid? departmentStationId, DateTime? startDate);

    Task<List<DocumentArchiveShareContract>> GetAllDocumentArchiveIdWithNoAccessLevelInDepartment(
        Guid? departmentStationId);

    IEnumerable<Guid> GetAllowedIdsByShare();
    /// <summary>
    /// Update takes the publisher as a plain string alongside the share form input.
    /// </summary>
    Task<OperationResultContract> Update(DocumentArchiveShareFormInputContract shareContract, string publisher);
    Task RefreshDocumentArchiveSettings(SynchronizationSetClientMissionAccessContract contract);

    Task<DirectoryOperationResultContract> CreateDirectory(CreateDirectoryContract contract);
    Task<DirectoryOperationResultContract> RenameDirectory(RenameDirectoryContract contract);
    Task<OperationResultContract> DeleteDirectory(DirectoryLocationContract contract);
    Task<OperationResultContract> DeleteDirectories(DeleteMultipleDirectoriesContract contract);

    Task<SuccessfulFileOperationResultContract> UploadFile(UploadFileContract contract);
    Task<UploadMultipleFilesResultContract> UploadFiles(UploadMultipleFilesContract contract);
    Task<SuccessfulFileOperationResultContract> RenameFile(RenameFileContract contract);
    Task<OperationResultContract> DeleteFile(FileLocationContract contract);
    Task<OperationResultContract> DeleteFiles(DeleteMultipleFilesContract contract);

    /// <summary>
    /// This member is synchronous and nullable, so callers must allow for there being no current
    /// station.
    /// </summary>
    Guid? GetCurrentDepartmentStationId();
    
    Task<OperationResultContract> ChangeMainDepartment(DocumentArchiveChangeDepartmentContract changeContract, bool fromEvent = false);
}
