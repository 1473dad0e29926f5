/*
 * Manages stored overrides for translation labels and keeps an in-memory label-to-value map of
 * them. The map is filled from the database during construction, patched after each successful add
 * or update, and rebuilt after deletes. Lookups and writes in AddUpdate and GetAll run under
 * claims impersonating the single hosted-service executor user on the admin site. A successful add
 * or update is committed in a transaction, broadcast as a translation synchronization event to all
 * clients, and then written into the map. Exceptions from that work come back as an unsuccessful
 * result rather than being thrown.
 */
using static Common.Consts;
using Common.Enums.EntityEnums;
using Common.Extensions;
using Common.Resources;
using Resource = Common.Resources.Resource;
using Common.Security;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.TranslationOverwrite;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.TranslationOverwrite;
using DomainServices.Repositories;
using DomainServices.Services.Security;
using DomainServices.Services.Synchronization.Helpers;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using System.Globalization;

namespace DomainServices.Services.TranslationOverwrite;

internal class TranslationOverwriteService
	: ITranslationOverwriteService
{
	private readonly IRepository<TranslationOverwrites> tanslationOverwritesRepository;
	private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
	private readonly ISecurityContextProvider securityContextProvider;
	private readonly IServiceProvider serviceProvider;
	private readonly IEventEmitter eventPublisher;

	/// <summary>
	/// This label-to-value cache is read by GetTranslation and copied by
	/// GetTranslationOverwriteDictionary. It is reloaded from the database only during construction
	/// and in DeleteMany.
	/// </summary>
	private Dictionary<string, string> translationOverwrites;
	public TranslationOverwriteService(
		IRepository<TranslationOverwrites> tanslationOverwritesRepository,
		IDataContextProvider<DataEntitiesContext> dataContextProvider,
		ISecurityContextProvider securityContextProvider,
		IEventEmitter eventPublisher,
		IServiceProvider serviceProvider)
	{
		this.eventPublisher = eventPublisher;
		this.securityContextProvider = securityContextProvider;
		this.serviceProvider = serviceProvider;
		this.tanslationOverwritesRepository = tanslationOverwritesRepository;
		this.dataContextProvider = dataContextProvider;

		// Blocks until the overrides are loaded, so the cache is set before any method runs. A
		// load failure propagates out of the constructor.
		InitializeTranslationsAsync().GetAwaiter().GetResult();
	}

	private async Task InitializeTranslationsAsync()
	{
		try
		{
			var translations = await GetAll();
			// GetAll has already dropped duplicate labels, which keeps ToDictionary from throwing
			// on a repeated key.
			translationOverwrites = translations.ToDictionary(t => t.TranslationLabel, t => t.TranslationValue);
		}
		catch (Exception ex)
		{
			Console.WriteLine("Fehler beim Laden der Übersetzungen: " + ex.Message);
			throw;
		}
	}

	public string GetTimeFormatOverwrite()
	{
		// A constant pattern, not read from stored overrides.
		return "ddhhmmMMMYY";
	}

	public string GetTranslation(string label)
	{
		// A missing label leaves result at its default, so the method returns null rather than
		// throwing.
		translationOverwrites.TryGetValue(label, out var result);
		return result;
	}

	public Dictionary<string, string> GetTranslationOverwriteDictionary()
	{
		try
		{
			// Returns a copy so callers cannot change the cache.
			return new Dictionary<string, string>(translationOverwrites);
		}
		catch (Exception ex)
		{
			Console.WriteLine("Fehler beim Abrufen des Überschreibungswörterbuchs: " + ex.Message);
			throw;
		}
	}

	public async Task<AddOperationResultContract> AddUpdate(TranslationOverwriteContract contract)
	{
		// Claims are fetched before the using block because impersonation needs them. Every step
		// below, including the lookups, runs under the executor identity.
		var claims = await GetClaims();
		using (securityContextProvider.Impersonate(claims))
		{
			ArgumentNullException.ThrowIfNull(contract, "contract");
			if (!ValidateContract(contract))
			{
				return new AddOperationResultContract(Guid.Empty, false, "Contract not valid");
			}

			TranslationOverwriteContract exististinTranslationOverwrite = null;
			// An Id takes precedence over the label for finding an existing row. ValidateContract
			// has already required a label, so without an Id the label lookup always runs.
			if (contract.Id.HasValue)
			{
				exististinTranslationOverwrite = await Get(contract.Id.Value);
			}
			else if (!contract.TranslationLabel.IsNullOrWhiteSpace())
			{
				exististinTranslationOverwrite = await Get(contract.TranslationLabel);
			}

			// Get(string) returns an empty contract when no row has the label, so a missing Id
			// here selects the insert path. For example, a new label sent with no Id inserts a row
			// and returns that row's new Id.
			if (!exististinTranslationOverwrite.Id.HasValue)
			{
				try
				{
					await using var scope = dataContextProvider.CreateTransactionScope();

					var translationOverwriteId = await tanslationOverwritesRepository.AddAsync(new TranslationOverwrites
					{
						TranslationLabel = contract.TranslationLabel,
						TranslationDescription = contract.TranslationDescription,
						TranslationValue = contract.TranslationValue,
						DateCreated = DateTime.UtcNow,
						DateModified = DateTime.UtcNow,
					});

					// The event is emitted only after the commit, so clients are told about a row
					// that is already stored.
					await scope.CommitAsync();

					BaseSynchronizationEvent syncEvent = PrepareEvent(SynchronizationEventType.Translation_AddUpdate, contract, translationOverwriteId);
					syncEvent.Headers = [SynchronizationNamingHelper.AllClientsString];

					await eventPublisher.EmitEvent(
					   syncEvent,
					   SynchronizationNamingHelper.GetToClientsHeaderExchangeName(),
						   true,
					   false,
						   false,
					   syncEvent.Headers);

					// The cache is patched last. If emitting throws after the commit, the row
					// stays stored, the cache keeps its old value, and the result reports failure.
					UpdateTranslationOverwriteCache(contract);
					return new AddOperationResultContract(translationOverwriteId, true, "");
				}
				catch (Exception ex)
				{
					return new AddOperationResultContract(Guid.Empty, false, ex.Message);
				}
			}

			try
			{
				await using var scope = dataContextProvider.CreateTransactionScope();

				// The entity is reloaded by Id and all three text fields are overwritten, so a
				// contract carrying an Id can also change the stored label.
				var translationOverwrite = tanslationOverwritesRepository.GetSingleById(exististinTranslationOverwrite.Id.Value);

				translationOverwrite.TranslationLabel = contract.TranslationLabel;
				translationOverwrite.TranslationDescription = contract.TranslationDescription;
				translationOverwrite.TranslationValue = contract.TranslationValue;
				translationOverwrite.DateModified = DateTime.UtcNow;

				await tanslationOverwritesRepository.UpdateAsync(translationOverwrite);

				await scope.CommitAsync();

				BaseSynchronizationEvent syncEvent = PrepareEvent(SynchronizationEventType.Translation_AddUpdate, contract, exististinTranslationOverwrite.Id.Value);
				syncEvent.Headers = [SynchronizationNamingHelper.AllClientsString];

				await eventPublisher.EmitEvent(
				   syncEvent,
				   SynchronizationNamingHelper.GetToClientsHeaderExchangeName(),
					   true,
				   false,
					   false,
				   syncEvent.Headers);

				UpdateTranslationOverwriteCache(contract);
				return new AddOperationResultContract(translationOverwrite.Id, true, "");
			}
			catch (Exception ex)
			{
				return new AddOperationResultContract(Guid.Empty, false, ex.Message);
			}
		}
	}

	public List<string> GetAllTranslationKeys()
	{
		// Keys come from the invariant resource set of the built-in resources, not from stored
		// overrides. They are sorted ordinally so the order does not depend on culture.
		var resourceSet = Resource.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, createIfNotExists: true, tryParents: true);
		return resourceSet
			.Cast<System.Collections.DictionaryEntry>()
			.Select(entry => (string)entry.Key)
			.OrderBy(key => key, StringComparer.Ordinal)
			.ToList();
	}

	/// <summary>
	/// Processes contracts one at a time in input order, each with its own claims, transaction and
	/// event, and returns one result per contract. A null entry throws from AddUpdate and stops the
	/// loop.
	/// </summary>
	public async Task<List<AddOperationResultContract>> AddUpdateMany(List<TranslationOverwriteContract> contracts)
	{
		ArgumentNullException.ThrowIfNull(contracts, "contracts");
		var results = new List<AddOperationResultContract>(contracts.Count);
		foreach (var contract in contracts)
		{
			results.Add(await AddUpdate(contract));
		}
		return results;
	}

	private BaseSynchronizationEvent PrepareEvent(SynchronizationEventType type, TranslationOverwriteContract contract, Guid id)
	{
		return new BaseSynchronizationEvent(
			type,
			SynchronizationEventCategory.Translation,
			contract,
			id,
			SitesIds.AdminSiteId);
	}

	private void UpdateTranslationOverwriteCache(TranslationOverwriteContract contract)
	{
		// Upserts into the cache, keyed by the contract's label.
		if (translationOverwrites.ContainsKey(contract.TranslationLabel))
		{
			translationOverwrites[contract.TranslationLabel] = contract.TranslationValue;
		}
		else
		{
			translationOverwrites.Add(contract.TranslationLabel, contract.TranslationValue);
		}
	}

	private bool ValidateContract(TranslationOverwriteContract contract)
	{
		// Label and value must both contain non-whitespace text; the description is optional.
		if (contract.TranslationLabel.IsNullOrWhiteSpace())
			return false;
		if (contract.TranslationValue.IsNullOrWhiteSpace())
			return false;
		return true;
	}

	public async Task<OperationResultContract> DeleteMany(ListIdsContract contract, DateTime? dateDeleted = null)
	{
		// Ids with no matching row are skipped. This path uses no impersonation, transaction or
		// sync event.
		var overwrites = tanslationOverwritesRepository.GetMany(to => contract.Ids.Contains(to.Id)).ToList();
		await tanslationOverwritesRepository.DeleteRangeAsync(overwrites);

		// The cache is rebuilt from the database instead of removing labels one by one.
		await InitializeTranslationsAsync();

		// Success is returned whenever the delete and reload do not throw.
		return new OperationResultContract(true, "");
	}

	public async Task<TranslationOverwriteContract> Get(Guid id)
	{
		var translationOverwrite = await tanslationOverwritesRepository.GetSingleByIdAsync(id);

		return new TranslationOverwriteContract(translationOverwrite);
	}

	private async Task<TranslationOverwriteContract> Get(string translationLabel)
	{
		// No match yields an empty contract rather than null, which AddUpdate reads as a request
		// to insert.
		var contract = await tanslationOverwritesRepository.GetSingleOrDefaultAsync(m => m.TranslationLabel == translationLabel);
		return contract == null ?
			new TranslationOverwriteContract() :
			new TranslationOverwriteContract(contract);
	}

	public async Task<List<TranslationOverwriteContract>> GetAll()
	{
		var result = new List<TranslationOverwriteContract>();
		var claims = await GetClaims();
		using (securityContextProvider.Impersonate(claims))
		{
			try
			{
				using (dataContextProvider.CreateSharedDataContextScope())
				{
					// Rows are ordered by description and only the first row seen for each label
					// is kept. For a duplicated label, the row with the lowest description wins.
					var translationOverwritesQuery = tanslationOverwritesRepository.GetAll().OrderBy(v => v.TranslationDescription);
					var overwrites = translationOverwritesQuery.ToList();
					foreach (var translationOverwrite in overwrites)
					{
						if (result.All(t => t.TranslationLabel != translationOverwrite.TranslationLabel))
						{
							result.Add(new TranslationOverwriteContract(translationOverwrite));
						}
					}
				}
			}
			catch (Exception ex)
			{

				throw ex;
			}
		}
		return result;
	}

	private async Task<ClaimsWithSiteIdContract> GetClaims()
	{
		// A fresh DI scope resolves the security repository, and its lifetime ends when this
		// method returns.
		using var scope = serviceProvider.CreateScope();
		var userRepository = scope.ServiceProvider.GetRequiredService<ISecurityEntitiesRepository<User>>();
		// SingleAsync throws unless exactly one hosted-service executor user exists, so every
		// impersonated call depends on that user.
		var user = await userRepository.GetMany(x => x.TypeOfUser == TypeOfUserEnum.HostedServiceExecutor).SingleAsync();

		return new ClaimsWithSiteIdContract
		{
			SiteId = SitesIds.AdminSiteId,
			TypeOfUser = (int)TypeOfUserEnum.HostedServiceExecutor,
			CreateDate = DateTime.UtcNow,
			UserId = user.Id
		};

	}

}
