using System.IO.Compression;
using Common;
using DocumentArchive.Providers.SqlServer.Entities;

namespace DocumentArchive.Providers.SqlServer.Extensions;

/// <summary>
/// Writes stored file rows into an open zip archive.
/// </summary>
internal static class ZipArchiveExtensions
{
    /// <summary>
    /// Every file becomes an entry under directoryRelativePath; the files must be loaded with their
    /// FileContent. A file without content gives an empty entry.
    /// </summary>
    internal static async Task AddFilesToArchive(
        this ZipArchive archive, string directoryRelativePath, IEnumerable<FileNode> files)
    {
        ArgumentNullException.ThrowIfNull(archive);
        ArgumentNullException.ThrowIfNull(directoryRelativePath);
        ArgumentNullException.ThrowIfNull(files);

        foreach (FileNode file in files)
        {
            string filename = FilenameHelper.AddExtension(file.Name, file.Extension);
            string entryName = Path.Combine(directoryRelativePath, filename).Replace(Path.DirectorySeparatorChar, '/');
            ZipArchiveEntry entry = archive.CreateEntry(entryName, CompressionLevel.Fastest);

            using (Stream zipStream = entry.Open())
            {
                byte[] content = file.FileContent?.Content ?? [];
                await zipStream.WriteAsync(content, 0, content.Length);
            }
        }
    }
}
