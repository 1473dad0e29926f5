/*
 * Maps a Site entity to a read model with its code, name and active, template and system flags.
 * The empty constructor leaves every property at its default.
 */
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Sites;

public class GetSiteContract
{
    public Guid Id { get; set; }
    public string? Code { get; set; }
    public string? Name { get; set; }
    public bool IsActive { get; set; }
    public bool IsTemplate { get; set; }
    public bool IsSystem { get; set; }

    public GetSiteContract()
    {
    }

    public GetSiteContract(Site entity)
    {
        // A null entity throws ArgumentNullException here, before any field is copied.
        ArgumentNullException.ThrowIfNull(entity);

        Id = entity.Id;
        Code = entity.Code;
        Name = entity.Name;
        IsActive = entity.IsActive;
        IsTemplate = entity.IsTemplate;
        IsSystem = entity.IsSystem;
    }
}
