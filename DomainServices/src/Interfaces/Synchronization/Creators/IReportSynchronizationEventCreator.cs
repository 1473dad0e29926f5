using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Interfaces.Synchronization.Creators;

namespace Interfaces.Synchronization.Creators;

public interface IReportSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<Report, ReportFormInputContract>
{
}
