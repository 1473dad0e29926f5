/*
 * Stores and reads report records. Reads go straight to the repository and filter on MainReport,
 * visibility and the default flag. Adds and edits go through the synchronization subservice. When
 * an incoming report is marked default, Add and Edit first save every other report under the same
 * MainReport with IsDefault set to false, then save the incoming one. These calls all run inside
 * one shared data context scope. Deleting removes the entities and then publishes a single delete
 * event for the batch. The available report types are the keys of ReportsFactory.Reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Contracts.Administration.Report;
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainModel;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Administration.Reports;
using Interfaces.Synchronization.Administration;
using Microsoft.EntityFrameworkCore;
using Services.Reports.Internal;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Services.Reports
{
    public class ReportsService : IReportsService
    {
        private readonly IRepository<Report> reportRepository;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IReportSynchronizationSubservice synchronizationSubservice;

        public ReportsService(
            IRepository<Report> reportRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IReportSynchronizationSubservice synchronizationSubservice)
        {
            this.reportRepository = reportRepository;
            this.dataContextProvider = dataContextProvider;
            this.synchronizationSubservice = synchronizationSubservice;
        }

        /// <summary>
        /// Добавить отчёт.
        /// </summary>
        public async Task<AddOperationResultContract> Add(
            ReportFormInputContract addContract,
            SynchronizedEntityCreationParams syncedEntityParams = null)
        {
            // The clearing updates and the final add all run inside this one scope, which is
            // disposed when the method returns.
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                if (addContract.IsDefault)
                {
                    // Reports are matched by the same MainReport and a different Name, so the
                    // report being saved is skipped. Every match is updated, even ones not flagged
                    // default. ToList loads the rows before the awaited updates start. Example:
                    // MainReport "Sales" has A (default) and B; adding C as default saves A and B
                    // with IsDefault false, then adds C.
                    foreach(var r in reportRepository.GetMany(x => string.Equals(x.MainReport,addContract.MainReport) && !string.Equals(x.Name, addContract.Name)).Select(r=>new ReportFormInputContract(r)).ToList())
                    {
                        r.IsDefault = false;
                        // These updates take no caller parameters, and their results are
                        // discarded.
                        var e = await synchronizationSubservice.Update(r, new SynchronizationModificationParams((SynchronizedEntityModificationParams)null, true));
                    }
                }

                // Only the final add carries the caller's syncedEntityParams.
                var report = await synchronizationSubservice.Add(
                    addContract,
                    new SynchronizationCreationParams(syncedEntityParams, true));

                return new AddOperationResultContract(report.Id);
            }
        }

        public List<GetReportContract> GetAll()
        {

            // Reports without a MainReport are excluded, and so are hidden ones; the rest are
            // sorted by Name.
            return reportRepository.GetMany(x => !string.IsNullOrEmpty(x.MainReport) && x.IsVisible==true)
                                  .OrderBy(x => x.Name)
                                  .Select(a => new GetReportContract(a)).ToList();
        }

        public List<GetReportContract> GetAllIncludeHidden()
        {
            // This has the same filter and order as GetAll, but hidden reports are kept.
            return reportRepository.GetMany(x => !string.IsNullOrEmpty(x.MainReport))
                                  .OrderBy(x => x.Name)
                                  .Select(a => new GetReportContract(a))
                                  .ToList();
        }

        public List<string> GetAllFormMain(string mainreport)
        {
            // Each '|'-separated part is queried on its own. Results are joined in the order of
            // the parts, and each group is sorted by name. Example: "A|B" gives A's visible report
            // names, then B's. A repeated part repeats its names. An empty string yields one empty
            // part, which matches nothing.
            var reps = mainreport.Split('|');
            List<string> result = new List<string>();
            foreach (var item in reps) 
            {
                result.AddRange(reportRepository.GetMany(x => !string.IsNullOrEmpty(x.MainReport) && x.IsVisible==true && x.MainReport== item)
                                          .OrderBy(x => x.Name).Select(x=>x.Name).ToList());
            }
           
            return result;
        }

        public string  GetDefaultForMain(string mainreport)
        {
            // Among the visible default reports of this main report, the first by name wins. If
            // there is none, the main report's own name is returned.
            string defaultRep = reportRepository.GetMany(x => !string.IsNullOrEmpty(x.MainReport) && x.MainReport == mainreport && x.IsVisible == true && x.IsDefault == true)
                                          .OrderBy(x => x.Name).Select(x=>x.Name).FirstOrDefault();
            if (string.IsNullOrEmpty(defaultRep))
                return mainreport;
            else
                return defaultRep;
        }

        /// <summary>
        /// Массово удалить отчёты.
        /// </summary>
        /// <param name="contract">Идентификаторы удаляемых сущностей.</param>
        /// <param name="dateDeleted">Дата удаления.</param>
        public async Task<OperationResultContract> DeleteMany(ListIdsContract contract, DateTime? dateDeleted = null)
        {
            // The matching entities are loaded first, so the event can take a SiteId from them.
            // Ids with no matching report are simply not deleted.
            var reports = reportRepository.GetMany(e => contract.Ids.Contains(e.Id)).ToList();

            reportRepository.DeleteRange(reports);

            // The event is published only when at least one report matched. It carries the
            // caller's full id list, and the SiteId of the first loaded report stands for the
            // whole batch. The time defaults to the current UTC time.
            if (reports.Any())
            {
                await synchronizationSubservice.PublishDeleteEvent(
                    contract,
                    dateDeleted ?? DateTime.UtcNow,
                    reports.First().SiteId);
            }
            // Success is reported even when no id matched.
            return new OperationResultContract(true);
        }

        /// <summary>
        /// Отредактировать отчёт.
        /// </summary>
        public async Task<OperationResultContract> Edit(
            ReportFormInputContract editContract,
            SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // This repeats Add's default handling: other reports under the same MainReport are
                // saved with IsDefault false before this one is updated.
                if (editContract.IsDefault)
                {
                    foreach(var r in reportRepository.GetMany(x => string.Equals(x.MainReport,editContract.MainReport) && !string.Equals(x.Name, editContract.Name)).Select(r=>new ReportFormInputContract(r)).ToList())
                    {
                        r.IsDefault = false;
                        var e = await synchronizationSubservice.Update(r, new SynchronizationModificationParams((SynchronizedEntityModificationParams)null, true));
                    }
                }

                var report = await synchronizationSubservice.Update(
                    editContract,
                    new SynchronizationModificationParams(syncedEntityParams, true));

                // The result carries the updated report's id in an AddOperationResultContract.
                return new AddOperationResultContract(report.Id);
            }
        }

        public async Task<IList<ReportFormInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            // Only reports with a name and no DeleteDate are exported. A null or empty id list
            // exports all of them.
            var query = CreateGetAllQuery(null).Where(s => !string.IsNullOrEmpty(s.Name) && s.DeleteDate == null);
            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));

            return await query.Select(s => new ReportFormInputContract(s))
                              .ToListAsync();
        }

        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            // Four columns are fetched without change tracking. Each report then becomes one
            // UniqueValueContract holding its Name, DisplayName and MainReport.
            var query = CreateGetAllQuery(null).AsNoTracking();
            var reports = await query.Select(x => new { x.Id, x.Name, x.DisplayName, x.MainReport}).ToListAsync();
            return reports.Select(x => new UniqueValueContract(x.Id, new List<string> { x.Name, x.DisplayName, x.MainReport })).ToList();
        }

        public IQueryable<Report> CreateGetAllQuery(string reportDatasourceType)
        {
            // A null or empty reportDatasourceType selects every report that has a MainReport. Any
            // other value must equal MainReport exactly. Results are ordered by Name.
            return reportRepository.GetAll().
                             Where(b => string.IsNullOrEmpty(reportDatasourceType) ? !string.IsNullOrEmpty(b.MainReport) : string.Equals(b.MainReport, reportDatasourceType)).
                             OrderBy(b => b.Name);
        }

        /// <summary>
        /// This returns the first report with this exact name, or null if none matches.
        /// </summary>
        public Report GetByName(string name) => reportRepository.GetFirstOrDefault(r => r.Name == name);
        /// <summary>
        /// Unlike GetDefaultForMain, no ordering is applied, and null comes back when nothing
        /// matches.
        /// </summary>
        public Report GetDefault(string name) => reportRepository.GetFirstOrDefault(r => r.MainReport == name && r.IsDefault && r.IsVisible);

        public async Task SetDefault(string name)
        {
            var report = GetByName(name);
            // An unknown name does nothing.
            if (report != null)
            {
                // Edit saves the named report as the default and first clears the flag on the other
                // variants of its main report.
                var named = new ReportFormInputContract(report);
                named.IsDefault = true;
                await Edit(named);
            }
        }

        public async Task<GetReportContract> GetSingle(Guid id)
        {
            return new GetReportContract(reportRepository.GetFirstOrDefaultAsync(x => x.Id == id && !string.IsNullOrEmpty(x.MainReport)).Result); 
        }

        public async Task<ReportAllDataForGridContract> GetAllDataForGrid()
        {
            // The grid gets all reports with a MainReport, hidden ones included and in no set
            // order, together with the report types.
            return new ReportAllDataForGridContract(reportRepository.GetMany(r => !string.IsNullOrEmpty(r.MainReport)).Select(x => new GetReportContract(x)).ToList(), GetReportTypes().ToList());
        }

        private IEnumerable<ReportTypeContract> GetReportTypes()
        {
            // One contract is made per factory key; the values are ignored.
            return ReportsFactory.Reports.Select(x => {
                var (key, value) = x;
                return new ReportTypeContract(key);
            });
        }

        public async Task<ReportFormContract> GetForm()
        {
            return new ReportFormContract(GetReportTypes().ToList());
        }

        public async Task<ReportFormContract> GetEditForm(Guid id)
        {
            // The edit form pairs the report types with the report loaded by id.
            return new ReportFormContract(GetReportTypes().ToList(), await reportRepository.GetSingleByIdAsync(id));
        }

        public async Task<bool> IsExisting(ReportExistsInputContract contract)
        {
           return false;
        }

   }
}
