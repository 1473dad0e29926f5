/*
 * Reads, exports and stores the site's geo portal server setting through the site settings
 * provider. GetAsync falls back to a default OGCServerSetting when nothing is stored, and the
 * export returns one item whose input contract is null in that case. Upsert rebuilds the whole
 * setting from the input and then either encrypts a newly supplied password with a fresh salt or
 * carries over the stored encrypted password and salt.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Contracts.Administration.GeoPortal;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Sites;
using Common.Encryption;
using Common.Enums.EntityEnums;
using Interfaces.Administration.GeoPortal;


namespace Services.Administration.GeoPortal;
public class GeoPortalSettingService(ISiteSettingsProvider siteSettingsProvider) : IGeoPortalSettingService
{
    public async Task<GeoPortalFormContract> GetAsync()
    {
        var entity = await siteSettingsProvider.GetValueAsync(c => c.GeoPortalSettings);
        if (entity == null)
            entity = new OGCServerSetting();

        return new GeoPortalFormContract(entity);
    }
    public async Task<IList<GeoPortalImportContract>> GetEntitesToExport(List<Guid>? entityIds = null)
    {
        var entity = await siteSettingsProvider.GetValueAsync(c => c.GeoPortalSettings);

        var result = new List<GeoPortalImportContract>()
        {
             new GeoPortalImportContract()
             {
                // A new Guid is generated on each call, so repeated exports of the same setting
                // carry different ids.
                Id = Guid.NewGuid(),
                GeoPortalInputContract = entity != null ? new GeoPortalInputContract()
                {
                ServerType=entity.ServerType,
                ServerUrl=entity.ServerUrl,
                Password=entity.Password,
                PasswordSalt=entity.PasswordSalt,
                ZoomLevelUp = entity.ZoomLevelUp,
                ZoomLevelDown = entity.ZoomLevelDown,
                UserName=entity.UserName,
                DefaultWorkspace=entity.DefaultWorkspace,
                 DefaultBasemap=entity.DefaultBasemap,
                 DefaultGridset=entity.DefaultGridset
                }:null
             }
        };

        return result;
    }
    public async Task<OperationResultContract> Upsert(GeoPortalInputContract addOrEditContract)
    {
        OGCServerSetting ogcSetting = new OGCServerSetting(addOrEditContract);

        if (addOrEditContract.PasswordChanged == true)
        {
            string? encryptedValue = null;
            string? encryptionSalt = null;
            // With the change flag set, a null, empty or whitespace password leaves both values
            // null, which clears the stored password when the setting is written.
            if (!string.IsNullOrWhiteSpace(addOrEditContract.Password))
            {
                var encryptionResult = RijndaelManagedEncryption.EncryptRijndael(addOrEditContract.Password);
                encryptedValue = encryptionResult.EncryptedValue;
                encryptionSalt = encryptionResult.Salt;
            }
            ogcSetting.Password = encryptedValue;
            ogcSetting.PasswordSalt = encryptionSalt;
        }
        else
        {
            // When the password is unchanged, the stored encrypted password and salt replace
            // whatever the constructor took from the input; with no stored setting, the
            // constructor's values stay.
            var existingSetting = await siteSettingsProvider.GetValueAsync(c => c.GeoPortalSettings);
            if (existingSetting != null)
            {
                ogcSetting.Password = existingSetting.Password;
                ogcSetting.PasswordSalt = existingSetting.PasswordSalt;
            }
        }

        await siteSettingsProvider.SetValueAsync(x => x.GeoPortalSettings, ogcSetting);
        
        return new OperationResultContract();
    }
}
