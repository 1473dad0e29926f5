/*
 * Compresses text into a Base64 string of gzip data prefixed with the original UTF-8 length, and
 * Decompress reverses that format. DecompressAsync instead inflates raw gzip bytes with no prefix
 * or Base64, returning null after logging any failure.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using Common.Logging;

namespace Common
{
	public class Gzip
	{
		public static string Compress(string text)
		{
			//read the text bytes
			byte[] inBytes = Encoding.UTF8.GetBytes(text);

			//run gzip
			MemoryStream memoryStream = new MemoryStream();
			// leaveOpen is true so memoryStream can still be read after this block, and disposing
			// the gzip stream here is what flushes its final block.
			using (GZipStream gZipStream = new GZipStream(memoryStream, CompressionMode.Compress, true))
			{
				gZipStream.Write(inBytes, 0, inBytes.Length);
			}

			//readback the compressed data format
			memoryStream.Position = 0;
			MemoryStream outStream = new MemoryStream();
			byte[] compressed = new byte[memoryStream.Length];
			memoryStream.Read(compressed, 0, compressed.Length);

			byte[] packedGzip = new byte[compressed.Length + 4];
			Buffer.BlockCopy(compressed, 0, packedGzip, 4, compressed.Length);
			// The first 4 bytes hold the uncompressed byte count in platform byte order, so "abc"
			// stores 3; Decompress uses this value to size its buffer.
			Buffer.BlockCopy(BitConverter.GetBytes(inBytes.Length), 0, packedGzip, 0, 4);
			return Convert.ToBase64String(packedGzip);
		}

		public static string Decompress(string compressedText)
		{
			var gZipBuffer = Convert.FromBase64String(compressedText);
			try
			{
				using (var memoryStream = new MemoryStream())
				{
					// Input must come from Compress: the 4-byte prefix sizes the output buffer,
					// and ReadAtLeast with throwOnEndOfStream false stops without an exception if
					// less data arrives, leaving the rest of the buffer zero.
					int dataLength = BitConverter.ToInt32(gZipBuffer, 0);
					memoryStream.Write(gZipBuffer, 4, gZipBuffer.Length - 4);

					var buffer = new byte[dataLength];

					memoryStream.Position = 0;
					using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
					{
						gZipStream.ReadAtLeast(buffer, buffer.Length, false);
					}

					var result = Encoding.UTF8.GetString(buffer);
					buffer = null;
					return result;
				}
			}
			finally
			{
				gZipBuffer = null;
			}

		}

		public static async Task<byte[]> DecompressAsync(byte[] buffer, ILogger logger)
		{
			GZipStream gZipStream = new GZipStream(new MemoryStream(buffer), CompressionMode.Decompress);
			try
			{
				var bytes = new byte[4096];
				MemoryStream tempMemoryStream = new MemoryStream();
				try
				{
					int readBytes = 0;
					while ((readBytes = await gZipStream.ReadAsync(bytes, 0, 4096)) > 0)
					{
						await tempMemoryStream.WriteAsync(bytes, 0, readBytes);
					}
					return tempMemoryStream.ToArray();
				}
				catch (Exception ex)
				{
					Exception logEx = ex;
					logger.Error(logEx, "");
					return null;
				}
				finally
				{
					if (tempMemoryStream != null)
						tempMemoryStream.Dispose();
				}
			}
			finally
			{
				if (gZipStream != null)
					gZipStream.Dispose();
			}
		}
	}
}
