using DomainModel.Entitites;
using DomainServices.Contracts.Administration.AlarmDetails;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IAlarmDetailSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<AlarmDetail, AlarmDetailFormInputContract>
{
}
