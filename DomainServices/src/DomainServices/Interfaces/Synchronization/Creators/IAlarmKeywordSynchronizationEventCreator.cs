using DomainModel.Entitites;
using DomainServices.Contracts.Administration.AlarmKeywords;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IAlarmKeywordSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<AlarmKeyword, FormAlarmKeywordInputContract>
{
}
