/*
 * Reads a whole stream as text from its start, then restores the previous position and leaves the
 * stream open; the stream must support seeking.
 */
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Common
{
    public static class StreamHelper
    {
        public static Task<string> ReadAsStringAndRewindAsync(this Stream stream)
        {
            return ReadAsStringAndRewindAsync(stream, Encoding.UTF8);
        }

        public static async Task<string> ReadAsStringAndRewindAsync(this Stream stream, Encoding encoding)
        {
            if (stream == null)
            {
                throw new System.ArgumentNullException(nameof(stream));
            }

            string output;
            // leaveOpen true stops the reader's disposal from closing the stream, and a byte order
            // mark overrides the given encoding.
            using (var streamReader = new StreamReader(stream, encoding, true, 1024, true))
            {
                var originalPosition = stream.Position;
                stream.Seek(0, SeekOrigin.Begin);
                output = await streamReader.ReadToEndAsync();
                stream.Seek(originalPosition, SeekOrigin.Begin);
            }

            return output;
        }
    }
}
