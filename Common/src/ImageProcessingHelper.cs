/*
 * Loads image data with ImageSharp, resizes it to exactly width by height by scaling and cropping
 * around the center, and returns it encoded as PNG bytes, or null when the data is not a
 * recognized or valid image.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.Processing;

namespace Common
{
	public static class ImageProcessingHelper
	{
		public static Task<byte[]> GetResizedPngImage(byte[] imageBytes, int width, int height)
		{
			if (imageBytes == null)
			{
				throw new ArgumentNullException(nameof(imageBytes));
			}

			using (var stream = new MemoryStream(imageBytes))
			{
				return GetResizedPngImage(stream, width, height);
			}
		}

		public static async Task<byte[]> GetResizedPngImage(Stream inputStream, int width, int height)
		{
			if (inputStream == null)
			{
				throw new ArgumentNullException(nameof(inputStream));
			}

			try
			{
				// The stream is rewound to its start before loading, so it must support seeking.
				SetInputStreamPosition(inputStream);

				using (var outputStream = new MemoryStream())
				{
					using (var image = await Image.LoadAsync(inputStream))
					{
						// ResizeMode.Crop scales until both target sides are covered and trims the
						// overflow evenly, keeping the center.
						var resizedImage = image.Clone(i => i.Resize(new ResizeOptions
						{
							Size = new Size(width, height),
							Position = AnchorPositionMode.Center,
							Mode = ResizeMode.Crop
						}));

						await resizedImage.SaveAsync(outputStream, new PngEncoder());

						return outputStream.ToArray();
					}
				}
			}
			catch (Exception ex) when (ex is SixLabors.ImageSharp.UnknownImageFormatException || ex is SixLabors.ImageSharp.InvalidImageContentException)
			{
				return null;
			}
		}

		private static void SetInputStreamPosition(Stream inputStream)
		{
			if (inputStream.Position != 0)
			{
				inputStream.Position = 0;
			}
		}
	}
}
