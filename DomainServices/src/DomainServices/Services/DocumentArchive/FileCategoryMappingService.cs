/*
 * Resolves a file category to its archive identifier by using the enum member's name as the final
 * configuration key segment, and fails loudly rather than returning an unusable identifier.
 */
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.DocumentArchive;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.DocumentArchive;

/// <summary>
/// The file category ID mappings are read from the configuration
/// under the "DocumentArchive:FileCategoryIdentifiers" path.
/// </summary>
internal class FileCategoryMappingService : IFileCategoryMappingService
{
	private const string ConfigurationPath = "DocumentArchive:FileCategoryIdentifiers";
	private readonly IConfiguration configuration;

	public FileCategoryMappingService (IConfiguration configuration)
	{
		this.configuration = configuration;
	}

	public Guid GetFileCategoryIdentifier (FileCategoryEnum fileCategory)
	{
		// Rejects cast integers that match no member, because Enum.GetName would return null for
		// them and produce a malformed key.
		if(!Enum.IsDefined(typeof(FileCategoryEnum), fileCategory))
		{
			throw new ArgumentOutOfRangeException("Invalid FileCategoryEnum value.");
		}

		var key = Enum.GetName(typeof(FileCategoryEnum), fileCategory);
		var value = configuration.GetValue<Guid>($"{ConfigurationPath}:{key}");

		// GetValue returns the default Guid when the entry is absent, so an unconfigured category
		// ends up here.
		if(value == default)
		{
			throw new NotSupportedException($"There is no file category identifier defined for file category '{key}'.");
		}

		return value;
	}
}
