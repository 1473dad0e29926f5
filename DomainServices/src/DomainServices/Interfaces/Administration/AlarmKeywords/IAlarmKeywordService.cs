/*
 * Service for alarm keywords. It joins the shared import, uniqueness, add, edit, export and
 * synchronized interfaces, and bulk deletes there go through DeleteAlarmKeywordsContract.
 */
using Common;
using Common.Abstrations.Interfaces.Administration.Common;
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.AlarmKeywords
{
    public interface IAlarmKeywordService : IImportableEntityService<FormAlarmKeywordInputContract>,
                                            IUniqueEntityService,
                                            IAddableEntityService<FormAlarmKeywordInputContract>,
                                            IEditableEntityService<FormAlarmKeywordInputContract>,
                                            ISynchronizedAdministrativeEntityService<FormAlarmKeywordInputContract, FormAlarmKeywordInputContract, DeleteAlarmKeywordsContract>,
                                            IExportableEntityService<FormAlarmKeywordInputContract>
    {
        /// <summary>
        /// Deletes one keyword by id synchronously, alongside the bulk delete that takes
        /// DeleteAlarmKeywordsContract.
        /// </summary>
        OperationResultContract DeleteSingle(Guid id);

        /// <summary>
        /// GetMany and GetSingle return grid rows. GetSingleForm returns the form contract for one
        /// id.
        /// </summary>
        List<GridAlarmKeywordContract> GetMany();

        GridAlarmKeywordContract GetSingle(Guid id);

        Task<Guid?> GetIdByNameAsync(string name);

        FormAlarmKeywordContract GetSingleForm(Guid id);
        /// <summary>
        /// Returns a nullable id, so a caller importing keywords must handle null.
        /// </summary>
        Task<Guid?> GetDefaultForImport();
        AlarmkeywordGetFormContract GetForm();

        bool Any(Guid id);

        /// <summary>
        /// The excluded id is nullable, so the check can run without leaving any record out.
        /// </summary>
        Task<bool> Exists(string name, string keyword, Guid? excludedId);
    }
}
