/*
 * Stores, fetches and deletes image files through the injected file service. Uploads are limited
 * by a maximum size read once from configuration at construction, with a built-in default.
 * Accepted bytes are wrapped in a form file and sent as an upload contract. Download and delete
 * wrap the file id in a location contract and return the service result.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Interfaces.DocumentArchive;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace MiviZo.RestApi.Services;

public class BaseImageFileServiceRestApiService
{
	private readonly IFileService imageFileService;
	/// <summary>
	/// Fallback limit of 10,000,000 bytes, used when the configuration key is missing or has no
	/// integer value.
	/// </summary>
	private const int defaultMaxFileSizeInBytes = 10000000;
	private readonly int maxFileSizeInBytes;
	private string maxFileSizeKey => "DocumentArchive:MaximumFileSizeInBytes";

	public BaseImageFileServiceRestApiService(IConfiguration configuration, IFileService imageFileService)
	{
		this.imageFileService = imageFileService;
		// The limit is read once, so a configuration change only takes effect for instances
		// created afterwards.
		maxFileSizeInBytes = configuration.GetValue<int?>(maxFileSizeKey) ?? defaultMaxFileSizeInBytes;
	}

	public async Task<SuccessfulFileOperationResultContract?> AddImage(byte[] image, string fileName, Guid? missionId)
	{
		// An image exactly at the limit is accepted; a larger one returns null without any upload.
		if (image.Length > maxFileSizeInBytes)
		{
			return null;
		}

		// The stream is disposed when the method ends, which is after the awaited upload
		// completes.
		using var stream = new MemoryStream(image);

		// The content type is always set to image/png, and the file name doubles as the form field
		// name.
		var file = new FormFile(
			baseStream: stream,
			baseStreamOffset: 0,
			length: image.Length,
			name: fileName,
			fileName: fileName)
		{
			Headers = new HeaderDictionary(),
			ContentType = "image/png"
		};

		var uploadContract = new UploadFileContract
		{
			File = file,
			MissionId = missionId
		};

		return await imageFileService.UploadFile(uploadContract, null);
	}

	public async Task<DownloadResultContract> DownloadImage(Guid fileId)
	{
		var fileLocation = new FileLocationContract
		{
			FileId = fileId
		};

		var result = await imageFileService.DownloadFile(fileLocation);
		return result;
	}

	public async Task<OperationResultContract> DeleteImage(Guid fileId)
	{
		var fileLocation = new FileLocationContract
		{
			FileId = fileId
		};

		var result = await imageFileService.DeleteFile(fileLocation);
		return result;
	}
}
