using System.Threading.Tasks;
using Common.Enums;
using DomainModel.ChangeEvents;
using DomainServices.Dto;
using DomainServices.Interfaces.Administration.CxdfImport;

namespace DomainServices.Services.Administration.CxdfImport;

/// <summary>
/// Import cxdf container
/// </summary>
internal class ImportCxdfContainer : IImportCxdfContainer
{
	/// <summary>
	/// Holds one pending import at a time; a later SetDataToImport replaces the earlier data and
	/// reaction.
	/// </summary>
	private CxdfDto LoadCxdfFileContract { get; set; }

	private ImportStatusChangedEvent ImportStatus { get; set; }

	private ReactionIfErrorEnum? ReactionIfErrorEnum { get; set; }

	/// <summary>
	/// Sets data to import
	/// </summary>
	/// <param name="loadCmdxFileContract"></param>
	/// <param name="reactionIfErrorEnum"></param>
	/// <returns></returns>
	public Task SetDataToImport(CxdfDto loadCmdxFileContract, ReactionIfErrorEnum? reactionIfErrorEnum)
	{
		LoadCxdfFileContract = loadCmdxFileContract;
		ReactionIfErrorEnum = reactionIfErrorEnum;
		// Completes at once, since the work is only assigning fields; the returned task wraps a
		// finished task.
		return Task.FromResult(Task.CompletedTask);
	}

	/// <summary>
	/// Gets data to import
	/// </summary>
	/// <returns></returns>
	public (CxdfDto, ReactionIfErrorEnum?) GetDataToImport()
	{
		return (LoadCxdfFileContract, ReactionIfErrorEnum);
	}

	/// <summary>
	/// Gets import status
	/// </summary>
	/// <returns></returns>
	public ImportStatusChangedEvent GetImportStatus()
	{
		// Returns null until SetImportStatus has been called.
		return ImportStatus;
	}

	/// <summary>
	/// Sets import status
	/// </summary>
	/// <param name="importStatus"></param>
	/// <returns></returns>
	public Task SetImportStatus(ImportStatusChangedEvent importStatus)
	{
		ImportStatus = importStatus;
		return Task.FromResult(Task.CompletedTask);
	}
}
