using DomainModel.Entitites;
using DomainServices.Contracts.Administration.AlarmDetails;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Synchronization.Administration;

public interface IAlarmDetailSynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<AlarmDetail, AlarmDetailFormInputContract, AlarmDetailFormInputContract, ListIdsContract>
{
}
