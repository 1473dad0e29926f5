/*
 * Records a history snapshot of an organogram area. The area builds its own history entity, and
 * the snapshot is added through the history repository.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Mission.Organogram;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.MissionServices.Organogram;

public class OrganogramHistorySubservice : IOrganogramHistorySubservice
{
    private readonly IRepository<OrganogramAreaHistory> organogramAreaHistoryRepository;

    public OrganogramHistorySubservice(IRepository<OrganogramAreaHistory> organogramAreaHistoryRepository)
    {
        this.organogramAreaHistoryRepository = organogramAreaHistoryRepository;
    }
    public async Task AddHistory(OrganogramArea organogramArea)
    {
        // Each call adds one more history entry for the area.
        await organogramAreaHistoryRepository.AddAsync(organogramArea.GetHistoryEntity());
    }
}
