/*
 * Administers reports. Synchronized add, edit, uniqueness, export and import all work over
 * ReportFormInputContract. On top of these come lookups by name and by main report, listings with
 * or without hidden entries, grid data, forms, and a default per name.
 */
namespace Interfaces.Administration.Reports
{
    using DomainModel.Entitites;
    using DomainServices.Contracts.Administration.Report;
    using DomainServices.Contracts.Administration.Reports;
    using DomainServices.Contracts.Common;
    using DomainServices.Interfaces.Administration.Common;
    using DomainServices.Interfaces.Synchronization.Administration;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IReportsService
        : ISynchronizedAdministrativeEntityService<ReportFormInputContract, ReportFormInputContract, ListIdsContract>,
        IAddableEntityService<ReportFormInputContract>, IEditableEntityService<ReportFormInputContract>, IUniqueEntityService,
        IExportableEntityService<ReportFormInputContract>, IImportableEntityService<ReportFormInputContract>
    {
        /// <summary>
        /// Synchronous; the main report is passed as a plain string, as in GetDefaultForMain.
        /// </summary>
        List<string> GetAllFormMain(string mainreport);
        string GetDefaultForMain(string mainreport);
        List<GetReportContract> GetAll();
        List<GetReportContract> GetAllIncludeHidden();
        Task<GetReportContract> GetSingle(Guid id);

        /// <summary>
        /// Return all the reports for grid
        /// </summary>
        Task<ReportAllDataForGridContract> GetAllDataForGrid();

        /// <returns>ReportFormContract</returns>
        Task<ReportFormContract> GetForm();
        /// <summary>
        /// Takes the id of the report whose form is loaded, unlike GetForm, which takes none.
        /// </summary>
        Task<ReportFormContract> GetEditForm(Guid id);
        Task<bool> IsExisting(ReportExistsInputContract contract);
        /// <summary>
        /// Synchronous, and returns the Report entity itself rather than a contract.
        /// </summary>
        public Report GetByName(string name);
        public Report GetDefault(string name);
        /// <summary>
        /// Takes a name rather than an id, in line with GetByName and GetDefault.
        /// </summary>
        Task SetDefault(string name);
    }
}
