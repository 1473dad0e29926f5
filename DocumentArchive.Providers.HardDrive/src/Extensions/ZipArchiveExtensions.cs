/*
 * Writes a set of in-memory files into an open zip archive, one entry per file, placed under a
 * directory path with forward slashes as separators.
 */
using System.IO.Compression;
using DocumentArchive.Providers.HardDrive.Models;
using Common;

namespace DocumentArchive.Providers.HardDrive.Extensions;
internal static class ZipArchiveExtensions
{
    internal static async Task AddFilesToArchive(
        this ZipArchive archive, string directoryRelativePath, IEnumerable<FileNode> files)
    {
        if (archive == null)
        {
            throw new ArgumentNullException("archive");
        }
        if (directoryRelativePath == null)
        {
            throw new ArgumentNullException("directoryRelativePath");
        }
        if (files == null)
        {
            throw new ArgumentNullException("files");
        }

        foreach (FileNode file in files)
        {
            string filename = FilenameHelper.AddExtension(file.Name, file.Extension);
            // Path.Combine uses the platform's separator, so it is replaced with the zip-standard
            // forward slash.
            string entryName = Path.Combine(directoryRelativePath, filename)
                .Replace(Path.DirectorySeparatorChar, '/');
            // Fastest trades size for speed.
            ZipArchiveEntry entry = archive.CreateEntry(entryName, CompressionLevel.Fastest);

            // Disposing each entry stream before creating the next is needed because an archive in
            // Create mode allows only one open entry at a time.
            using (Stream zipStream = entry.Open())
            {
                // Writes the whole content array in one call.
                await zipStream.WriteAsync(file.Content, 0, file.Content.Length);
            }
        }
    }
}
