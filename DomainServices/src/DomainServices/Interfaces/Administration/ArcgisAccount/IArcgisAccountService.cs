/*
 * Gets the ArcGIS account form and inserts or updates the account from one input contract. Its
 * export goes through ArcGisImportContract.
 */
using Common;
using DomainServices.Contracts.Administration.ArcGis;
using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Interfaces.Administration.ArcgisAccount;

public interface IArcgisAccountService : IExportableEntityService<ArcGisImportContract>
{
    Task<ArcgisFormContract> GetAsync();

    Task<OperationResultContract> Upsert(ArcgisInputContract addOrEditContract);
}
