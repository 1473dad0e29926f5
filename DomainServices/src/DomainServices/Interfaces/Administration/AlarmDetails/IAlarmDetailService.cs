/*
 * Service for alarm details. It combines the shared add, edit, uniqueness and export interfaces
 * with the synchronized administrative service, typed with AlarmDetailFormInputContract twice and
 * ListIdsContract. GetAll returns id and name pairs.
 */
using Common;
using Common.Abstrations.Interfaces.Administration.Common;
using DomainServices.Contracts.Administration.AlarmDetails;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.AlarmDetails;

public interface IAlarmDetailService : ISynchronizedAdministrativeEntityService<AlarmDetailFormInputContract, AlarmDetailFormInputContract, ListIdsContract>,
                                       IAddableEntityService<AlarmDetailFormInputContract>,
                                       IEditableEntityService<AlarmDetailFormInputContract>,
                                       IUniqueEntityService,
                                       IExportableEntityService<AlarmDetailFormInputContract>
{
    List<GetAlarmDetailContract> GetAll();
}
