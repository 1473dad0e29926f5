/*
 * Reads, exports and saves the site-wide ArcGIS connection setting through the site settings
 * provider. Upsert checks the authentication target and hands off to one builder per target:
 * ArcGIS Online, Enterprise SSO or Enterprise user credentials. Each builder clears the fields its
 * target does not use. It then either encrypts a newly submitted secret or carries over the stored
 * one. A null result from any builder stops the save, so no partial setting is written. Export
 * pairs the stored ArcGIS setting with the default map setting in a single contract.
 */
using Common.Encryption;
using Common.Enums;
using Common.Extensions;
using Common.Security;
using DomainServices.Contracts.Administration.ArcGis;
using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Contracts.Administration.DefaultMapSettings;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.ArcgisAccount;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Settings;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using DomainServices.Settings.Shared;

namespace DomainServices.Services.Administration.ArcgisAccount;

public class ArcgisAccountService(ISiteSettingsProvider siteSettingsProvider) : IArcgisAccountService, IExportableEntityService<ArcGisImportContract>
{
	public async Task<ArcgisFormContract> GetAsync()
	{
		// A missing stored setting is replaced by an empty ArcgisSetting below, so the form
		// contract is never built from null.
		var arcgisAccount = await siteSettingsProvider.GetValueAsync<ArcgisSetting>(c => c.ArcgisSettings);

		return new ArcgisFormContract(arcgisAccount ?? new ArcgisSetting());
	}

	public async Task<IList<ArcGisImportContract>> GetEntitesToExport(List<Guid> entityIds = null)
	{
		// Both settings are read independently; the map settings go into the export even when no
		// ArcGIS setting is stored.
		var mapsSettings = await siteSettingsProvider.GetValueAsync(c => c.DefaultMapSiteSetting);

		var arcgisAccount = await siteSettingsProvider.GetValueAsync(c => c.ArcgisSettings);

		List<ArcGisImportContract> result = 
		[

			// we have only one site setting and there is no reason to have guid ids (there is no param to compare)
			// so we create only one contract ArcGisId geenrated by ourselfs in order to do not break template;
			new ArcGisImportContract
			{
				Id = Guid.NewGuid(),
                ArcgisInputContract = arcgisAccount != null
					? new ArcgisInputContract
					{
						AppId = arcgisAccount.AppIdValue,
						ArcGISAuthenticationType = arcgisAccount.ArcGISAuthenticationType,
						ArcgisLicense = arcgisAccount.ArcgisLicense,
						Demographics = arcgisAccount.Demographics,
						Geo = arcgisAccount.Geo,
						IsArcgisLicense = arcgisAccount.IsArcgisLicense,
						IsLocatorDefault = arcgisAccount.IsLocatorDefault,
						IsGeometryServiceDefault = arcgisAccount.IsGeometryServiceDefault,
						IsLocatorFromFile = arcgisAccount.IsLocatorFromFile,
						IsLocatorOnLine = arcgisAccount.IsLocatorOnLine,
						IsMinimap = arcgisAccount.IsMinimap,
						IsStatus = arcgisAccount.IsStatus,
						IsArgGisLicense = arcgisAccount.IsArcgisLicense,
						LocatorDefaultCity = arcgisAccount.LocatorDefaultCity,
						LocatorFromFilePath = arcgisAccount.LocatorFromFilePath,
						Password = arcgisAccount.Password,
						PasswordSalt = arcgisAccount.PasswordSalt,
						SelectedLayers = arcgisAccount.SelectedLayers,
						PortalPath = arcgisAccount.PortalPath,
						StatusUrl = arcgisAccount.StatusUrl,
						SelectedLayouts = arcgisAccount.SelectedLayouts,
						ZoomLevelUp = arcgisAccount.ZoomLevelUp,
						ZoomLevelDown = arcgisAccount.ZoomLevelDown,
						UserName = arcgisAccount.UserName,
						AuthenticationTarget = arcgisAccount.AuthenticationTarget,
						RequestTimeoutInSeconds = arcgisAccount.RequestTimeoutInSeconds ?? 0,
					}
                    : null,
				DefaultMapSettingsContract = new DefaultMapSettingsContract(mapsSettings),
			},
		];
		return result;
	}

	public async Task<OperationResultContract> Upsert(ArcgisInputContract addOrEditContract)
	{
		// This check rejects None before the switch runs, so the None arm in the switch never
		// produces the failure message.
		if (addOrEditContract.AuthenticationTarget == ArcGISConnectionTargetEnum.None) //cannot determine whether it is GIS Online or Enterprise
		{
			return new OperationResultContract(false, "ArcGIS authentication target not specified. It has to be set either to ArcGIS Online or one of ArcGIS Enterprise options");
		}

		// Online goes to one builder; both Enterprise targets share a builder that validates
		// PortalPath and then branches again on the target.
		var arcgisSetting = addOrEditContract.AuthenticationTarget switch
		{
			ArcGISConnectionTargetEnum.ArcGISOnline => await BuildArcgisOnlineSettings(addOrEditContract),
			ArcGISConnectionTargetEnum.ArcGISEnterpriseSSO or ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials =>
				await BuildArcgisEnterpriseSettings(addOrEditContract),
			ArcGISConnectionTargetEnum.None => null,
			_ => null
		};

		// The timeout is assigned after the builder returns, from the submitted contract.
		if (arcgisSetting != null)
			arcgisSetting.RequestTimeoutInSeconds = addOrEditContract.RequestTimeoutInSeconds;

		// Null here comes from an Enterprise target with a blank PortalPath or from an unhandled
		// target value.
		if (arcgisSetting == null)
		{
			return new OperationResultContract(false, "Building ArcGIS settings failed");
		}

		await siteSettingsProvider.SetValueAsync(x => x.ArcgisSettings, arcgisSetting);

		return new OperationResultContract();
	}

	/// <summary>
	/// Online uses username and password, so the AppId pair and both service paths are cleared. The
	/// password is encrypted only when the form reports it changed.
	/// </summary>
	private async Task<ArcgisSetting> BuildArcgisOnlineSettings(ArcgisInputContract addOrEditContract)
	{
		var arcgisAccount = new ArcgisSetting(addOrEditContract)
		{
			AppIdValue = null,
			AppIdSalt = null,
			PortalPath = null,
			TokenServicePath = null
		};

		// When PasswordChanged is true, a blank password such as "  " leaves both values null,
		// which erases the stored password and salt.
		if (addOrEditContract.PasswordChanged)
		{
			string encryptionValue = null;
			string encryptionSalt = null;

			if (!string.IsNullOrWhiteSpace(addOrEditContract.Password))
			{
				var encryptionResult = RijndaelManagedEncryption.EncryptRijndael(addOrEditContract.Password);

				encryptionValue = encryptionResult.EncryptedValue;
				encryptionSalt = encryptionResult.Salt;
			}

			arcgisAccount.Password = encryptionValue;
			arcgisAccount.PasswordSalt = encryptionSalt;
		}
		else
		{
			// The stored setting is read only when the password is unchanged, so the encrypted
			// value and salt are copied across untouched rather than re-encrypted.
			var existingSetting = await siteSettingsProvider.GetValueAsync(c => c.ArcgisSettings);

			if (existingSetting != null)
			{
				arcgisAccount.Password = existingSetting.Password;
				arcgisAccount.PasswordSalt= existingSetting.PasswordSalt;
			}
		}

		return arcgisAccount;
	}

	private async Task<ArcgisSetting> BuildArcgisEnterpriseSettings(ArcgisInputContract addOrEditContract)
	{
		// Both Enterprise targets require a portal path; returning null here makes Upsert report
		// that building failed.
		if (addOrEditContract.PortalPath.IsNullOrWhiteSpace())
		{
			return null;
		}

		ArcgisSetting arcgisSetting = addOrEditContract.AuthenticationTarget switch
		{
			ArcGISConnectionTargetEnum.ArcGISEnterpriseSSO => await BuildArcgisEnterpriseSSOSettings(addOrEditContract),
			ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials => await BuildArcgisEnterpriseUCSettings(addOrEditContract),
			ArcGISConnectionTargetEnum.ArcGISOnline => null,
			ArcGISConnectionTargetEnum.None => null,
			_ => null
		};

		return arcgisSetting;
	}

	/// <summary>
	/// SSO authenticates with an AppId, so the credential fields and the token service path are
	/// cleared. The AppId follows the same changed, blank and unchanged rules as the password does
	/// elsewhere.
	/// </summary>
	private async Task<ArcgisSetting> BuildArcgisEnterpriseSSOSettings(ArcgisInputContract addOrEditContract)
	{
		var arcgisAccount = new ArcgisSetting(addOrEditContract)
		{
			UserName = null,
			Password = null,
			PasswordSalt = null,
			TokenServicePath = null
		};

		// An AppIdChanged flag with a blank AppId stores null for both the value and the salt.
		if (addOrEditContract.AppIdChanged)
		{
			string encryptionValue = null;
			string encryptionSalt = null;

			if (!string.IsNullOrWhiteSpace(addOrEditContract.AppId))
			{
				var encryptionResult = RijndaelManagedEncryption.EncryptRijndael(addOrEditContract.AppId);

				encryptionValue = encryptionResult.EncryptedValue;
				encryptionSalt = encryptionResult.Salt;
			}

			arcgisAccount.AppIdValue = encryptionValue;
			arcgisAccount.AppIdSalt = encryptionSalt;
		}
		else
		{
			var existingSetting = await siteSettingsProvider.GetValueAsync(c => c.ArcgisSettings);

			if (existingSetting != null)
			{
				arcgisAccount.AppIdValue = existingSetting.AppIdValue;
				arcgisAccount.AppIdSalt= existingSetting.AppIdSalt;
			}
		}

		return arcgisAccount;
	}

	/// <summary>
	/// With user credentials only the AppId pair is cleared, so PortalPath and TokenServicePath
	/// stay as the constructor sets them from the contract.
	/// </summary>
	private async Task<ArcgisSetting> BuildArcgisEnterpriseUCSettings(ArcgisInputContract addOrEditContract)
	{
		var arcgisAccount = new ArcgisSetting(addOrEditContract)
		{
			AppIdValue = null,
			AppIdSalt = null
		};

		if (addOrEditContract.PasswordChanged)
		{
			string encryptionValue = null;
			string encryptionSalt = null;

			if (!string.IsNullOrWhiteSpace(addOrEditContract.Password))
			{
				var encryptionResult = RijndaelManagedEncryption.EncryptRijndael(addOrEditContract.Password);

				encryptionValue = encryptionResult.EncryptedValue;
				encryptionSalt = encryptionResult.Salt;
			}

			arcgisAccount.Password = encryptionValue;
			arcgisAccount.PasswordSalt = encryptionSalt;
		}
		else
		{
			var existingSetting = await siteSettingsProvider.GetValueAsync(c => c.ArcgisSettings);

			if (existingSetting != null)
			{
				arcgisAccount.Password = existingSetting.Password;
				arcgisAccount.PasswordSalt= existingSetting.PasswordSalt;
			}
		}

		return arcgisAccount;
	}
}
