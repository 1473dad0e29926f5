using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Interfaces.Synchronization.Administration;

namespace Interfaces.Synchronization.Administration;

public interface IReportSynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<Report, ReportFormInputContract, ReportFormInputContract, DomainServices.Contracts.Common.ListIdsContract>
{
}
