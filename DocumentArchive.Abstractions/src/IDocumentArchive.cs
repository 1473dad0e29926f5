using DocumentArchive.Abstractions.Dtos;

namespace DocumentArchive.Abstractions;

/// <summary>
/// Service for working with file archives.
/// </summary>
public interface IDocumentArchive
{
	/// <summary>
	/// Get file by identifier
	/// </summary>
	/// <returns>File content and name, if file exists, null otherwise</returns>
	Task<FileDownloadDto> GetFile(FileLocationDto fileLocation);

	/// <summary>
	/// Downloads selected files and/or directories presented as .zip archive.
	/// </summary>
	/// <param name="selectedFileIds">Selected files ids to archive</param>
	/// <param name="selectedDirectries">Selected files directories to archive</param>
	Task<FileDownloadDto> GetSelectedFiles(string directoryPath, IEnumerable<Guid> selectedFileIds,
		IEnumerable<string> selectedDirectries);

	/// <summary>
	/// Gets files as .zip archive.
	/// </summary>
	Task<FileDownloadDto> GetFilesFromDirectory(string directoryPath, bool recursive = true);

	/// <summary>Searches files by name.</summary>
	/// <param name="dto">Search options dto.</param>
	/// <returns>Files matched given search options.</returns>
	Task<IEnumerable<FileMetadataDto>> SearchFiles(FileSearchOptionsDto dto);

	/// <summary>
	/// Saves file in storage.
	/// </summary>
	Task<FileOperationResultDto> SaveFile(SaveFileDto dto, Guid? id = null);

	/// <summary>
	/// Renames file in BLOB storage.
	/// </summary>
	/// <param name="newName">
	/// New file name for BLOB storage.
	/// </param>
	/// <param name="fileLocation">Exiting file location</param>
	/// <returns>Operation result informatioin</returns>
	Task<FileOperationResultDto> RenameFile(string newName, FileLocationDto fileLocation);

	/// <summary>
	/// Removes file from storage
	/// </summary>
	Task DeleteFile(FileLocationDto fileLocation);

	/// <summary>
	/// Removes multiple files
	/// </summary>
	Task DeleteFiles(params FileLocationDto[] fileLocations);

	/// <summary>
	/// Gets file thumbnail. 
	/// Returns null if file does not exist or if it is not supported byte thumnail archive implementation.
	/// </summary>
	Task<FileDownloadDto?> GetFileThumbnailOrNull(FileLocationDto fileLocation);

	/// <summary>
	/// Marks the file as a favourite; GetFavouriteFiles lists it and IsFavourite reports it.
	/// </summary>
	Task AddToFavourites(FileLocationDto fileLocation);

	/// <summary>
	/// Passing null clears the file's department.
	/// </summary>
	Task ChangeFileMainDepartmentId(Guid? newDepartmentId, FileLocationDto fileLocation);

	/// <summary>
	/// Passing null clears the directory's department.
	/// </summary>
	Task ChangeDirectoryMainDepartmentId(Guid? newDepartmentId, string directoryPath);

	Task<Guid?> GetFileMainDepartmentId(FileLocationDto fileLocation);
	
	Task<Guid?> GetDirectoryMainDepartmentId(string directoryPath);
	
	Task RemoveFromFavourites(FileLocationDto fileLocation);

	/// <summary>
	/// With showForMap set, only files for the map are returned.
	/// </summary>
	Task<IEnumerable<FileMetadataDto>> GetFavouriteFiles(bool showForMap = false);

	/// <summary>
	/// With showForMap set, only directories marked UseOnMap are listed.
	/// </summary>
	Task<DirectoryMetadataDto> ListRootDirectory(bool showForMap);

	/// <summary>
	/// Lists all direcotories and files in given.
	/// </summary>
	/// <param name="directoryPath">Path to list</param>
	/// <param name="showForMap">flag needs to get only those folders, that marked to be displayed on map</param>
	/// <returns>Object presents subdirectories and file metadatas.</returns>
	Task<DirectoryMetadataDto> ListDirectory(string directoryPath, bool showForMap);
	
	/// <summary>
	/// Lists mission's directory
	/// </summary>
	/// <param name="missionId">Mission identifier</param>
	/// <param name="contentTypes">Content type objects to list</param>
	Task<DirectoryMetadataDto> ListMissionDirectory(Guid missionId, DocumentArchiveConstantsContentTypes contentTypes);
	
	/// <summary>
	/// Creates directory.
	/// </summary>
	/// <param name="parentDirectoryPath">Path to the parent directory</param>
	/// <param name="name">Name of the directory to create</param>
	Task<DirectoryOperationResultDto> CreateDirectory(string parentDirectoryPath, string name, bool useOnMap,
		string? path, bool ignoreParentIfNotExists, Guid? mainDepartmentId = null);

	/// <summary>
	/// Renames directory in storage.
	/// </summary>
	/// <param name="newName">
	/// New directory name for storage.
	/// Can not be null or empty. OR, if acts like flag, null or empty despite on parameters
	/// means that we want to change flag only 
	/// </param>
	/// <param name="directoryPath">Path to directory to be renamed</param>
	/// <returns>Operation result information</returns>
	Task<DirectoryOperationResultDto> RenameDirectory(string newName, string directoryPath, bool useOnMap);

	/// <summary>
	/// Recursivly deletes directory with files
	/// </summary>
	/// <param name="directoryPath">Path to directory</param>
	Task<List<Guid>> DeleteDirectory(string directoryPath);
	
	/// <summary>
	/// Returns the ids of the files removed with the directories, so callers can clean up related
	/// records.
	/// </summary>
	Task<List<Guid>> DeleteDirectories(params string[] directoryPaths);
	
	/// <summary>
	/// Loads metadata for many ids in one call.
	/// </summary>
	Task<IEnumerable<FileMetadataDto>> GetFilesMetadata(IEnumerable<Guid> ids);

	Task<bool> IsMissionFile(FileLocationDto fileLocation);
	
	Task<bool> IsMissionDirectory(string contractDirectoryPath);

	/// <summary>
	/// Stores metadata only; content is added later through CreateFileContent.
	/// </summary>
	Task CreateFileMetaDate( FileMetadataDto fileLocationDto );

	/// <summary>
	/// Writes content for a file id whose metadata was stored first.
	/// </summary>
	Task CreateFileContent( Guid contractId, byte[] toArray );

	/// <summary>
	/// Updates the value shown in FileMetadataDto.Completed.
	/// </summary>
	Task ChangeFileCompletionPercentage( Guid fileId, int percentage );

	/// <summary>
	/// Updates the value shown in FileMetadataDto.GeneratingEventsCompleted.
	/// </summary>
	Task SetFileGeneratingEventState( Guid fileId, bool completed );

	Task<bool> IsDirectoryExists(string contractDirectoryPath);
}
