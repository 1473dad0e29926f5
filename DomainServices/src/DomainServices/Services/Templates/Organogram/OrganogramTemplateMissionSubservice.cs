using DomainModel.Entitites;
using DomainServices.Contracts.Templates;
using DomainServices.Interfaces.Templates.Organogram;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Templates.Organogram;

/// <summary>
/// Service for working with "OrganogramTemplateMission" entity.
/// </summary>
internal class OrganogramTemplateMissionSubservice : IOrganogramTemplateMissionSubservice
{
    private readonly IRepository<OrganogramTemplateMission> organogramTemplateMissionRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="OrganogramTemplateMissionSubservice" /> class.
    /// </summary>
    /// <param name="organogramTemplateMissionRepository">Repository for "<see cref="OrganogramTemplateMission" />" entity instances.</param>
    public OrganogramTemplateMissionSubservice(IRepository<OrganogramTemplateMission> organogramTemplateMissionRepository)
    {
        this.organogramTemplateMissionRepository = organogramTemplateMissionRepository;
    }

    /// <summary>
    /// Method that creates a 'OrganogramTemplateMission' entity.
    /// </summary>
    /// <param name="contract">Add <see cref="AddOrganogramTemplateMissionContract" /> contract.</param>
    public async Task MarkTemplateAsUsedInMission(AddOrganogramTemplateMissionContract contract)
    {
        // Records which template and parent a mission was built from.
        OrganogramTemplateMission templateUsedMark = new OrganogramTemplateMission
        {
            MissionId = contract.MissionId,
            MissionTemplateId = contract.MissionTemplateId,
            ParentId = contract.ParentId
        };

        // A given id is kept, so a replayed contract can reuse the same id; otherwise the store
        // assigns one.
        if (contract.Id.HasValue)
        {
            templateUsedMark.Id = contract.Id.Value;
        }

        // A given creation date is kept; otherwise the entity's own value stays.
        if (contract.DateCreated.HasValue)
        {
            templateUsedMark.DateCreated = contract.DateCreated.Value;
        }

        await organogramTemplateMissionRepository.AddAsync(templateUsedMark);

        // The final id and date are written back so callers can replay or check the record.
        contract.Id = templateUsedMark.Id;
        contract.DateCreated = templateUsedMark.DateCreated;
    }

    /// <summary>
    /// Checks if the organogram template mission has already been saved in the database.
    /// </summary>
    /// <param name="addOrganogramTemplateMissionId"><see cref="Guid"/> The ID of the add organogram template mission.</param>
    public async Task<bool> CheckIfOrganogramTemplateMissionExists(Guid addOrganogramTemplateMissionId)
    {
        // True only when a record with this exact id is stored.
        return await organogramTemplateMissionRepository.AnyAsync(x => x.Id == addOrganogramTemplateMissionId);
    }
}
