/*
 * Keeps the list of blocked file extensions as one site setting. Each change reads the full sorted
 * list with GetAll, changes it in memory, and writes the whole list back.
 */
using DomainServices.Contracts.Administration.BlockedFileExtensions;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.BlockedFileExtensions;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;

namespace DomainServices.Services.Administration.BlockedFileExtensions;

internal class BlockedFileExtensionService : IBlockedFileExtensionService
{
	private readonly ISiteSettingsProvider siteSettingsProvider;

	public BlockedFileExtensionService(ISiteSettingsProvider siteSettingsProvider)
	{
		this.siteSettingsProvider = siteSettingsProvider;
	}

	public async Task<OperationResultContract> Add(BlockedFileExtensionContract contract)
	{
		// Add gives the entry a fresh Guid; any Id on the incoming contract is ignored.
		var extensions = await GetAll();

		extensions.Add(new BlockedFileExtensionContract(Guid.NewGuid(), contract.Extension));

		await siteSettingsProvider.SetValueAsync(w => w.BlockedFileExtensionsSetting, extensions);

		return new OperationResultContract(success:true, message: "");
	}

	public async Task<OperationResultContract> Edit(BlockedFileExtensionContract contract)
	{
		// Edit removes the entry with the matching Id and appends a replacement. If no entry
		// matches, this simply adds a new one under the given Id.
		var extensions = (await GetAll())
			.Where(x => x.Id != contract.Id)
			.ToList();

		extensions.Add(new BlockedFileExtensionContract(contract.Id, contract.Extension));

		await siteSettingsProvider.SetValueAsync(w => w.BlockedFileExtensionsSetting, extensions);

		return new OperationResultContract(success: true, message: "");
	}

	public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract)
	{
		// Entries with a null Id are dropped along with the requested Ids, so a delete also purges
		// id-less entries.
		var extensions = (await GetAll())
			.Where(x => x.Id != null && !deleteContract.Ids.Contains(x.Id.Value))
			.ToList();

		await siteSettingsProvider.SetValueAsync(w => w.BlockedFileExtensionsSetting, extensions);

		return new OperationResultContract(success: true, message: "");
	}

	/// <summary>
	/// The list is sorted by extension on every read. Because every write saves a list that came
	/// from here, the stored list is sorted apart from the single entry appended by Add or Edit.
	/// </summary>
	public async Task<List<BlockedFileExtensionContract>> GetAll() =>
		(await siteSettingsProvider.GetValueAsync(v => v.BlockedFileExtensionsSetting))
			.OrderBy(x => x.Extension)
			.ToList();
}
