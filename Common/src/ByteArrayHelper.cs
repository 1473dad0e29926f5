using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace Common;

/// <summary>
/// This static class provides methods to handle byte array instances.
/// </summary>
public static class ByteArrayHelper
{
    #region Public Static Methods

    /// <summary>
    /// Converts an instance into its UTF8 byte array representation.
    /// </summary>
    /// <param name="obj">The instance</param>
    /// <returns>The byte array</returns>
    public static byte[] ObjectToByteArray(object obj)
    {
        // Null input gives null, not a serialized JSON null.
        if (obj == null)
        {
            return null;
        }

        // The runtime type is used, so members declared on derived types are serialized too.
        return JsonSerializer.SerializeToUtf8Bytes(obj, obj.GetType());
    }

    /// <summary>
    /// Compresses a data array into a GZip compressed array.
    /// </summary>
    /// <param name="data">the data array to compress</param>
    /// <returns>the GZip compressed array</returns>
    public static byte[] CompressData(byte[] data)
    {
        using (var memoryStream = new MemoryStream())
        {
            using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Compress))
            {
                gZipStream.Write(data, 0, data.Length);
                // Closing flushes the final GZip block and footer; reading the array before that
                // gives truncated output.
                gZipStream.Close();
                return memoryStream.ToArray();
            }
        }
    }

    #endregion
}
