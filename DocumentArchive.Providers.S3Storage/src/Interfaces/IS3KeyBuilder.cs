/*
 * Declares an internal contract that turns directory and file Guids, names and extensions into
 * string keys, and reads nullable Guids back from keys.
 */
using DocumentArchive.Abstractions.Dtos;

namespace DocumentArchive.Providers.S3Storage.Interfaces;

internal interface IS3KeyBuilder
{
    string BuildFileKey(Guid? directoryId, Guid fileId, string fileName, string extension);
    string BuildDirectoryKey(Guid directoryId);
    string BuildDirectoryPrefix(Guid? directoryId);
    string BuildMissionFileKey(Guid missionId, Guid fileId, string fileName, string extension);
    Guid? ExtractFileIdFromKey(string key);
    Guid? ExtractDirectoryIdFromKey(string key);
    bool IsDirectoryMarker(string key);
}
