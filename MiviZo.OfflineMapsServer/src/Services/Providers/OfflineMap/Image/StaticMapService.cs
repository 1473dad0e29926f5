using MiviZo.OfflineMapsServer.Contracts.Responses;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Exceptions;
using MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Image;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using Common.Logging;
using DtronixPdf;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Image;

using SixLabors.ImageSharp;

/// <summary>
/// Static Map Service.
/// </summary>
public class StaticMapService : IStaticMapService
{
	/// <summary>
	/// Whole-world square in Web Mercator (wkid 102100); every processed map reports this extent
	/// regardless of image content.
	/// </summary>
	private GetMapExtentResponseContract DefaultExtent { get; init; } = new (true, null)
	{
		IsSuccess = true,
		ErrorMessage = null,
		SpatialReferenceWkid = 102100,
		XMax = 20037507.06716180,
		XMin = -20037507.06716180,
		YMax = 20037507.06716180,
		YMin = -20037507.06716180,
	};

	private readonly ILogger logger;
	/// <summary> Process resulting static map file path format template for column tile index. Format expects: "[...]/[Map_Level]/[Tile_Column_Index]". </summary>
	private readonly string tilesColumnPathTemplate = "{0}/p12/tiles/{1}/{2}";
	/// <summary> Process resulting static map file path format template for row tile index. Format expects: "[...]/[Map_Level]/[Tile_Column_Index]/[Tile_Row_Index].png". </summary>
	private readonly string tilesRowPathTemplate = "{0}/p12/tiles/{1}/{2}/{3}.png";
	/// <summary> Static offline map tile size. </summary>
	/// <remarks> Not customizable for now. </remarks>
	private readonly int tileSize = 256;

	/// <summary>
	/// Tiles are always square PNGs of this side length; padding, level count and crop rectangles
	/// all depend on it.
	/// </summary>
	public StaticMapService(ILogger logger)
	{
		this.logger = logger;
	}

	/// <summary> Get default exent. </summary>
	public GetMapExtentResponseContract GetDefaultExtent()
	{
		return DefaultExtent;
	}

	/// <summary> Process static map image file (jpeg, jpg, png). </summary>
	public async Task ProcessStaticMapImageFile(OfflineMapsServerProcessingItemDto processingItemDto)
	{
		try
		{
			using var image = await Image.LoadAsync<Rgba32>(processingItemDto.FileToProcessPath);
			await TryProcessImage(image, processingItemDto.FileProcessedDirectoryPath);
		}
		catch (NotSupportedException nse)
		{
			// Unsupported input cannot succeed on retry, so both the source file and any partial
			// tiles are removed.
			logger.Error(nse, $"Image {processingItemDto.FileToProcessPath} is not supported, processing failed and will not be retried. File to process and processed directory will be deleted.");

			// File is not in a supported format, exception, cleanup the original file and the processed path
			DeleteProcessedDirectory(processingItemDto.FileProcessedDirectoryPath);
			DeleteFileToProcess(processingItemDto.FileToProcessPath);
		}
		catch (UnknownImageFormatException uife)
		{
			logger.Error(uife, $"Image {processingItemDto.FileToProcessPath} has an unknown/unsupported image format, processing failed and will not be retried. File to process and processed directory will be deleted.");

			DeleteProcessedDirectory(processingItemDto.FileProcessedDirectoryPath);
			DeleteFileToProcess(processingItemDto.FileToProcessPath);
		}
		catch (Exception ex)
		{
			// Other failures keep the source file so it can be processed again; only partial
			// output is removed.
			logger.Error(ex);
			DeleteProcessedDirectory(processingItemDto.FileProcessedDirectoryPath);
		}
	}

	/// <summary> Process static map pdf file. </summary>
	public async Task ProcessStaticMapPdfFile(OfflineMapsServerProcessingItemDto processingItemDto)
	{
		try
		{
			if (!File.Exists(processingItemDto.FileToProcessPath))
			{
				// A missing source leaves nothing to delete, so this case only clears the
				// processed directory.
				throw new FileNotFoundException(processingItemDto.FileToProcessPath);
			}

			using (var doc = PdfDocument.Load(processingItemDto.FileToProcessPath))
			{
				if (doc.Pages == 0)
				{
					throw new InvalidPdfDocumentFormatException();
				}

				using (var page = doc.GetPage(0))
				{
					var pageSize = new { page.Height, page.Width };
					double destinationHeight = pageSize.Height;
					double destinationWidth = pageSize.Width;
					// 2^5 tiles of 256 px gives 8192 px; a smaller page is scaled up so its
					// longest edge reaches this size.
					var minTargetSize = Math.Pow(2, 5) * tileSize; // Max LOD requested is 13, we currently use level 5 as base (higher levels are generated from this base by downscaling) = 8192
					var longestPdfPageEdge = Math.Max(pageSize.Width, pageSize.Height);

					// If the width of the PDF is smaller than the minRequired image size (8192px)
					// increase the size to be 8192x8192
					if (longestPdfPageEdge < minTargetSize)
					{
						// Calculate the required zoom to get that size
						var zoomRatio = minTargetSize / longestPdfPageEdge;
						// Both edges use one ratio to keep the aspect ratio; e.g. 612x792 becomes
						// about 6330x8192.
						destinationHeight = zoomRatio * pageSize.Height;
						destinationWidth = zoomRatio * pageSize.Width;
					}

					// 72 is the DPI of PDF as it's in x1 scale
					var dpiX = (destinationWidth / pageSize.Width) * 72;
					var dpiY = (destinationHeight / pageSize.Height) * 72;
					// The two DPI values are equal when upscaled; taking the larger keeps the
					// longest edge at least the target.
					var dpi = Math.Max(dpiX, dpiY);

					// A page already at least 8192 px renders at scale 1 and is never scaled down.
					using var bitmap = page.Render((float)(dpi / 72));
					using var image = PdfBitmapToImage(bitmap);
					await TryProcessImage(image, processingItemDto.FileProcessedDirectoryPath);
				}
			}
		}
		catch (FileNotFoundException fnfe)
		{
			logger.Error(fnfe, $"PDF file {processingItemDto.FileToProcessPath} not found.");
			DeleteProcessedDirectory(processingItemDto.FileProcessedDirectoryPath);
		}
		catch (InvalidPdfDocumentFormatException ipdfe)
		{
			logger.Error(ipdfe, $"No pages found in PDF file {processingItemDto.FileToProcessPath}.");

			DeleteProcessedDirectory(processingItemDto.FileProcessedDirectoryPath);
			DeleteFileToProcess(processingItemDto.FileToProcessPath);
		}
		catch (NotSupportedException nse)
		{
			logger.Error(nse, $"Image created from pdf file {processingItemDto.FileToProcessPath} is not supported, processing failed and will not be retries. File to process and processed directory will be deleted.");

			DeleteProcessedDirectory(processingItemDto.FileProcessedDirectoryPath);
			DeleteFileToProcess(processingItemDto.FileToProcessPath);
		}
		catch (Exception ex)
		{
			logger.Error(ex);
			DeleteProcessedDirectory(processingItemDto.FileProcessedDirectoryPath);
		}
	}

	/// <summary> Create Image form PDF bitmap. </summary>
	private unsafe Image<Bgra32> PdfBitmapToImage(PdfBitmap bitmap)
	{
		// Four bytes per BGRA pixel; this assumes the bitmap rows have no padding.
		using var rawImage = Image.WrapMemory<Bgra32>(bitmap.Pointer.ToPointer(), bitmap.Width, bitmap.Height);
		// Copies the pixels because the wrapped memory belongs to the PDF bitmap, which is
		// disposed after this method returns.
		return rawImage.Clone();
	}

	/// <summary> Get offline map tile bytes. </summary>
	public byte[] GetTile(string processedPath, int level, int column, int row)
	{
		try
		{
			var path = GetTilesRowPath(processedPath, level, column, row);

			if (File.Exists(path))
			{
				{
					// Tiles are stored as PNG but re-encoded to WebP on every request.
					using var tile = Image.Load<Rgba32>(path);
					using var ouput = new MemoryStream();
					tile.SaveAsWebp(ouput);
					return ouput.ToArray();
				}
			}

			// A tile outside the generated grid has no file, so it returns an empty array rather
			// than an error.
			return Array.Empty<byte>();
		}
		catch (Exception ex)
		{
			logger.Error(ex);
			return Array.Empty<byte>();
		}
	}

	/// <summary> Process static offline map extent. </summary>
	public async Task<GetMapExtentResponseContract> GetExtentAsync(string processedPath)
	{
		// processedPath is not used; every map reports the default world extent.
		return await Task.FromResult(DefaultExtent);
	}

	/// <summary> Get tiles column path. </summary>
	private string GetTilesColumnPath(string processedPath, int level, int column)
	{
		return string.Format(tilesColumnPathTemplate, processedPath, level, column);
	}

	/// <summary> Get tiles row path. </summary>
	private string GetTilesRowPath(string processedPath, int level, int column, int row)
	{
		return string.Format(tilesRowPathTemplate, processedPath, level, column, row);
	}

	/// <summary> Pad image (if needed) so that it becomes a power of 2 of tileSize. </summary>
	private int GetPaddedMapSize(int currentWidth, int currentHeight)
	{
		// Rounds the longest edge up to tileSize times a power of two; e.g. 1000 px gives 1024 and
		// 100 px gives 256.
		return (int)Math.Pow(2, Math.Ceiling(Math.Log2(Math.Max(1.0, (double)Math.Max(currentWidth, currentHeight) / tileSize)))) * tileSize;
	}

	/// <summary> Try to process image. </summary>
	private async Task TryProcessImage(Image image, string processedPath)
	{
		// Padding first makes the image square and a power-of-two multiple of the tile size, so
		// every halving divides evenly into tiles.
		ApplyPadding(image);

		// Width equals height after padding, so either dimension sets the level count.
		var lodMaxLevel = GetMapMaxLODLevel(image.Width);

		for (int level = lodMaxLevel; level >= 0; level--)
		{
			// The top level is cut at full resolution; each lower level halves the same image in
			// place, so the loop must run from the highest level down.
			if (level < lodMaxLevel)
			{
				ApplyResizing(image, image.Width / 2, image.Height / 2);
			}

			await CutIntoTiles(image, level, processedPath);
		}
	}

	/// <summary> Get map max LOD level. </summary>
	private int GetMapMaxLODLevel(int imageSize)
	{
		// 1024 px gives 1024/256 = 4 and log2 = level 2, with 4x4 tiles; level 0 is always one
		// tile.
		return (int)Math.Log2(imageSize / tileSize);
	}

	/// <summary> Apply pdd extension to image. </summary>
	private void ApplyPadding(Image image)
	{
		var size = GetPaddedMapSize(image.Width, image.Height);

		if (image.Width != size || image.Height != size)
		{
			image.Mutate(x =>
			{
				// The transparent fill covers the right and bottom padding of non-square or
				// undersized images.
				x.Pad(size, size, Color.Transparent);
			});
		}
	}

	/// <summary> Cut image into tiles. </summary>
	private async Task CutIntoTiles(Image image, int lodLevel, string processedPath)
	{
		// Level n is a 2^n by 2^n grid, which matches the image side divided by tileSize at that
		// level.
		int tilesCount = GetNumberOfTiles(lodLevel);

		for (int column = 0; column < tilesCount; column++)
		{
			Directory.CreateDirectory(GetTilesColumnPath(processedPath, lodLevel, column));
			int cropX = column * tileSize;

			for (int row = 0; row < tilesCount; row++)
			{
				var cropArea = new Rectangle(cropX, row * tileSize, tileSize, tileSize);
				var path = GetTilesRowPath(processedPath, lodLevel, column, row);
				// Each tile is cropped from a clone so the source image stays whole for the next
				// tile and level.
				await image.Clone(x => x.Crop(cropArea)).SaveAsPngAsync(path);
			}
		}
	}

	/// <summary> Get number of tiles for LOD. </summary>
	private static int GetNumberOfTiles(int currentLevel)
	{
		return (int)Math.Pow(2, currentLevel);
	}

	/// <summary> Apply image resize process. </summary>
	private static void ApplyResizing(Image image, int width, int height)
	{
		image.Mutate(x => x.Resize(width, height));
	}

	/// <summary> Delete processing file. </summary>
	private static void DeleteFileToProcess(string path)
	{
		if (File.Exists(path))
		{
			// Removes the uploaded source so it is not picked up again.
			File.Delete(path);
		}
	}

	/// <summary> Delete processed directory. </summary>
	private void DeleteProcessedDirectory(string path)
	{
		try
		{
			if (Directory.Exists(path))
			{
				// Recursive delete removes every level of partial tiles.
				Directory.Delete(path, true);
			}
		}
		catch (Exception ex)
		{
			// Errors are logged and not rethrown, so cleanup never hides the original processing
			// error.
			logger.Error(ex);
		}
	}
}
