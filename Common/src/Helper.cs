/*
 * Standalone checks: whether a byte array is null or all zeros, whether a string is an http or
 * https URL or a rooted file path, whether a file name or leading bytes indicate an image, whether
 * a name ends in .pdf, plus a readable byte-size format and a type-derivation test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Common
{
	public class Helper
	{
		public static bool IsEmpty(byte[] byteArray)
		{
			if (byteArray == null)
				return true;

			var length = byteArray.Count();
			// Compares against a zero-filled array of the same length, so an empty array also
			// counts as empty.
			return byteArray.SequenceEqual(new byte[length]);
		}
		public static bool IsUrl(string uriName)
		{
			Uri uriResult;
			return Uri.TryCreate(uriName, UriKind.Absolute, out uriResult)
				&& (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
		}

		public static bool IsFilePath(string path)
		{
			var scheme = "file:";

			path = path.Trim();
			// Strips only a literal leading "file:", so "file:C:\data" is checked as "C:\data"; a
			// null path throws at Trim.
			if (path.StartsWith(scheme))
			{
				path = path.Substring(scheme.Length);
			}

			return path.IndexOfAny(System.IO.Path.GetInvalidPathChars()) == -1
				   && Path.IsPathRooted(path);
		}

		public static bool IsImage(string fileName)
		{
			List<string> imgExts = new List<string>() { ".JPG", ".JPE", ".BMP", ".GIF", ".PNG" };
			return imgExts.Any(x => fileName != null && fileName.ToLower().EndsWith(x.ToLower()));
		}

		public static bool IsPdf(string fileName)
		{
			List<string> imgExts = new List<string>() { ".PDF" };
			return imgExts.Any(x => fileName != null && fileName.ToLower().EndsWith(x.ToLower()));
		}
		public static bool IsImage(byte[] imageContent)
		{
			using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
			{
				stream.Write(imageContent, 0, imageContent.Length);
				stream.Seek(0, System.IO.SeekOrigin.Begin);
				List<string> jpg = new List<string> { "FF", "D8" };
				List<string> bmp = new List<string> { "42", "4D" };
				List<string> gif = new List<string> { "47", "49", "46" };
				List<string> png = new List<string> { "89", "50", "4E", "47", "0D", "0A", "1A", "0A" };
				List<List<string>> imgTypes = new List<List<string>> { jpg, bmp, gif, png };
				List<string> bytesIterated = new List<string>();
				for (int i = 0; i < 8; i++)
				{
					string bit = stream.ReadByte().ToString("X2");
					bytesIterated.Add(bit);
					// After each byte, the bytes read so far are compared with each signature's
					// length prefix, so a two-byte signature can match after the second read; a
					// read past the end returns -1, which formats to a longer string that matches
					// no entry.
					bool isImage = imgTypes.Any(img => bytesIterated.Take(img.Count).SequenceEqual(img));
					if (isImage)
					{
						return true;
					}
				}
				return false;
			}
		}
		public static string BytesToString(long byteCount)
		{
			string[] suffix = { "B", "KB", "MB", "GB", "TB", "PB", "EB" }; //Longs run out around EB
			if (byteCount == 0)
				return "0" + suffix[0];
			long bytes = Math.Abs(byteCount);
			// The base-1024 logarithm picks the unit: 1536 gives place 1 and "1.5KB", and -2048
			// gives "-2KB"; Math.Abs throws OverflowException for long.MinValue.
			int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
			double num = Math.Round(bytes / Math.Pow(1024, place), 1);
			return (Math.Sign(byteCount) * num).ToString() + suffix[place];
		}

		public static bool IsSubclassOfOrEqual(Type type1, Type type2)
		{
			return type1.IsSubclassOf(type2) || type1 == type2;
		}
	}
}
