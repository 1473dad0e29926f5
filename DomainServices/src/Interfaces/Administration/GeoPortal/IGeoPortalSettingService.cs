/*
 * Reads and upserts the geo-portal settings, and exports them through GeoPortalImportContract.
 */
namespace Interfaces.Administration.GeoPortal
{
    using DomainServices.Contracts.Administration.CxdfImport;
    using DomainServices.Contracts.Administration.GeoPortal;
    using DomainServices.Contracts.Common;
    using DomainServices.Interfaces.Administration.Common;
    using System.Threading.Tasks;

    public interface IGeoPortalSettingService
        : IExportableEntityService<GeoPortalImportContract>
    {
        /// <summary>
        /// Takes no id and returns a single form contract.
        /// </summary>
        Task<GeoPortalFormContract> GetAsync();
        Task<OperationResultContract> Upsert(GeoPortalInputContract addOrEditContract);
    }
}
